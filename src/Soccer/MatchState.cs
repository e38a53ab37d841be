/*
 * Stages of a match, from entry through play, breaks and extra time to the result.
 */
namespace Soccer
{
    public enum MatchState
    {
        Enter,
        Play,
        HalfTime,
        FullTime,
        ExtraTime1,
        ExtraTime2,
        Result
    }
}
