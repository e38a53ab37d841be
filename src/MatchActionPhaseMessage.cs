/*
 * Carries a match action phase change through the message system, together with a tick pause delay
 * and a minimum and maximum tick delay for that phase.
 */
using com.ootii.Messages;
using Soccer;

public class MatchActionPhaseMessage : Message
{
    public MatchActionPhase MatchActionPhase;
    public float TickPauseDelay;
    public float MinTickDelay;
    public float MaxTickDelay;

    public MatchActionPhaseMessage(string eventId, MatchActionPhase matchActionPhase, float tickPauseDelay,
        float minTickDelay, float maxTickDelay)
    {
        Type = eventId;
        MatchActionPhase = matchActionPhase;
        TickPauseDelay = tickPauseDelay;
        MinTickDelay = minTickDelay;
        MaxTickDelay = maxTickDelay;
    }
}
