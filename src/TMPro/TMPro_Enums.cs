/*
 * Caret side, and the progress states of a distance-transform computation.
 */
namespace TMPro
{
    public enum CaretPosition
    {
        None,
        Left,
        Right,
    }

    public enum Compute_DistanceTransform_EventTypes
    {
        Processing,
        Completed,
    }
}
