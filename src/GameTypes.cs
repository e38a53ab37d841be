/*
 * Game-wide contracts and enums shared by the match, menu, shop and tutorial code. Several enums
 * end in a Count member. Because members count up from zero, Count equals the number of members
 * before it. Booster and cosmetic data use the anti-cheat library's obscured types, which keep
 * their values disguised in memory.
 */
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// An event gives a name and an untyped payload, and receivers must cast the payload themselves.
/// </summary>
public interface GameEvent
{
    string GetEventName();
    object GetData();
}

public interface IBooster
{
    Item.BoosterType boosterType { get; }
    ObscuredInt duration { get; }
}

public interface ICosmetic
{
    ObscuredString resourcePath { get; }
}

public interface ICustomUpdate
{
    void CustomUpdate();
}

/// <summary>
/// Signature for reporting that a named property changed on the sender.
/// </summary>
public delegate void SROptionsPropertyChanged(object sender, string propertyName);

public enum IAPSource
{
    hairShop,
    facialHairShop,
    jerseyShop,
    shoesShop,
    trainerShop,
    agentShop,
    currencyShop,
}

/// <summary>
/// Count is 12, one past JugglingExit.
/// </summary>
public enum MainMenuAnimationState
{
    Idle,
    PutOnHair,
    PutOnBody,
    PutOnShoes,
    Training,
    JugglingStart,
    JugglingDone,
    Sprint,
    SprintStart,
    SprintDone,
    SprintExit,
    JugglingExit,
    Count,
}

/// <summary>
/// Count is 5.
/// </summary>
public enum MainMenuCameraPivot
{
    FullBody,
    Hair,
    Face,
    Body,
    Shoes,
    Count,
}

/// <summary>
/// Count is 20, one past GoalEnemy at 19.
/// </summary>
public enum MatchAnimationState
{
    Idle,
    Run,
    Kick,
    Pass,
    Juggle,
    Feint,
    Heading,
    Dribble,
    Celebration_1,
    Celebration_2,
    Receive_Ball,
    Run2,
    Run3,
    Run4,
    PowerIdle,
    Idle2,
    Idle3,
    Idle4,
    GoalTeam,
    GoalEnemy,
    Count,
}

/// <summary>
/// Count is 7.
/// </summary>
public enum MatchCameraPosition
{
    Main,
    Dribbling,
    Heading,
    Marking,
    Passing,
    Shooting,
    Tackling,
    Count,
}

public enum MatchCameraTrigger
{
    Idle,
    Run,
    Sprint,
}

public enum MatchCheatType
{
    HomeScore,
    AwayScore,
    SkipTime,
}

/// <summary>
/// Count is 3.
/// </summary>
public enum MatchCutsceneState
{
    Start,
    Success,
    Failed,
    Count,
}

/// <summary>
/// None comes last at 3, so Win, Draw and Lose keep the values 0 to 2.
/// </summary>
public enum MatchResultState
{
    Win,
    Draw,
    Lose,
    None,
}

/// <summary>
/// Each report carries a category string through StringValue: MatchTime, Normal, MiniGame or Goal.
/// Every START report is in MiniGame.
/// </summary>
public enum ReportID
{
    [RenlaBex.StringValue("MatchTime")]
    KICKOFF,
    [RenlaBex.StringValue("MatchTime")]
    HALFTIME,
    [RenlaBex.StringValue("MatchTime")]
    FULLTIME,
    [RenlaBex.StringValue("Normal")]
    GETBALL,
    [RenlaBex.StringValue("MiniGame")]
    DRIBBLESTART,
    [RenlaBex.StringValue("Normal")]
    DRIBBLESUCCESS,
    [RenlaBex.StringValue("Normal")]
    DRIBBLESFAILED,
    [RenlaBex.StringValue("MiniGame")]
    SHOOTSTART,
    [RenlaBex.StringValue("Normal")]
    SHOOTSUCCESS,
    [RenlaBex.StringValue("Normal")]
    SHOOTFAILED,
    [RenlaBex.StringValue("Goal")]
    GOAL,
    [RenlaBex.StringValue("Normal")]
    CELEBRATION,
    [RenlaBex.StringValue("Normal")]
    WIDE,
    [RenlaBex.StringValue("Normal")]
    SAVED,
    [RenlaBex.StringValue("MiniGame")]
    TACKLESTART,
    [RenlaBex.StringValue("Normal")]
    TACKLESUCCESS,
    [RenlaBex.StringValue("Normal")]
    TACKLEFAILED,
    [RenlaBex.StringValue("MiniGame")]
    MARKSTART,
    [RenlaBex.StringValue("Normal")]
    MARKSUCCESS,
    [RenlaBex.StringValue("Normal")]
    MARKFAILED,
    [RenlaBex.StringValue("MiniGame")]
    PASSSTART,
    [RenlaBex.StringValue("Normal")]
    PASSSUCCESS,
    [RenlaBex.StringValue("Normal")]
    PASSFAILED,
    [RenlaBex.StringValue("MiniGame")]
    HEADSTART,
    [RenlaBex.StringValue("Normal")]
    HEADSUCCESS,
    [RenlaBex.StringValue("Normal")]
    HEADFAILED,
    [RenlaBex.StringValue("Normal")]
    HOMEPUSH,
    [RenlaBex.StringValue("Normal")]
    HOMESUCCESS,
    [RenlaBex.StringValue("Normal")]
    HOMEFAILED,
    [RenlaBex.StringValue("Normal")]
    AWAYPUSH,
    [RenlaBex.StringValue("Normal")]
    AWAYSUCCESS,
    [RenlaBex.StringValue("Normal")]
    AWAYFAILED,
}

public enum SMEnum
{
    sample,
    bobo,
    kalau,
    finish,
}

/// <summary>
/// Count is 15, one past KickOff.
/// </summary>
public enum TextEffectType
{
    Defeated,
    Draw,
    Failed,
    Success,
    Victory,
    Goal,
    QTE_Defend,
    QTE_Dribble,
    QTE_Heading,
    QTE_Passing,
    QTE_Shoot,
    QTE_Tackle,
    ManOfTheMatch,
    HalfTime,
    KickOff,
    Count,
}

/// <summary>
/// Members count up from LOSE_MATCH at 0, and INITIAL is an alias for that value, so the two names
/// compare equal.
/// </summary>
public enum TutorialType
{
    LOSE_MATCH,
    EXPLAIN_START_TUTORIAL,
    ORDER_MENU_TRAIN,
    ORDER_SELECT_TRAIN,
    EXPLAIN_STATS,
    ORDER_MENU_MISSION,
    ORDER_CLAIM_MISSION_TRAINING,
    EXPLAIN_MISSION,
    ORDER_CLOSE_MISSION,
    ORDER_MENU_LEISURE,
    ORDER_SELECT_LEISURE,
    ORDER_CLAIM_MISSION_LEISURE,
    EXPLAIN_MOOD,
    ORDER_MENU_EXHIBITION,
    ORDER_SELECT_EXHIBITION,
    WIN_MATCH,
    EXPLAIN_MONEY,
    EXPLAIN_DIAMOND,
    EXPLAIN_ENERGY,
    EXPLAIN_EXHIBITION_MATCH,
    EXPLAIN_OFFICIAL_MATCH,
    EXPLAIN_FINISH_TUTORIAL,
    INITIAL = LOSE_MATCH,
}
