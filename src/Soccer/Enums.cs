/*
 * Soccer match enums: player actions, match and main modes, action phases and types, announcements
 * with text, periods of play and ball possession.
 */
namespace Soccer
{
    /// <summary>
    /// Count is 6, one past Head.
    /// </summary>
    public enum PlayerMatchState
    {
        Tackle,
        Mark,
        Pass,
        Dribble,
        Shoot,
        Head,
        Count
    }

    public enum MatchMode
    {
        Normal,
        Tutorial0,
        Tutorial1,
    }

    /// <summary>
    /// Has the same members in the same order as MatchMode, so their values line up by number.
    /// </summary>
    public enum MainMode
    {
        Normal,
        Tutorial0,
        Tutorial1,
    }

    public enum MatchActionPhase
    {
        Enter,
        Execute,
        Exit,
    }

    public enum MatchActionType
    {
        Defense,
        Middle,
        Finishing,
        NewAction,
    }

    /// <summary>
    /// Each announcement carries its text through StringValue.
    /// </summary>
    public enum MatchAnnouncement
    {
        [RenlaBex.StringValue("KICK OFF")]
        KICK_OFF,
        [RenlaBex.StringValue("WIN")]
        WIN,
        [RenlaBex.StringValue("LOSE")]
        LOSE,
        [RenlaBex.StringValue("DRAW")]
        DRAW,
        [RenlaBex.StringValue("SUCCESS")]
        SUCCESS,
        [RenlaBex.StringValue("FAIL")]
        FAIL,
        [RenlaBex.StringValue("MATCH ENDED")]
        MATCH_ENDED,
    }

    public enum RoundType
    {
        FirstHalf,
        SecondHalf,
        FirstExtra,
        SecondExtra
    }

    public enum BallPosession
    {
        Home,
        Away,
        Player,
    }
}
