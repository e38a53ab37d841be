using UnityEngine;
using Soccer;

/// <summary>
/// Background login analytics data. Recorded at SplashScreen and send at this point.
/// </summary>
public struct SessionStartAnalyticsData
{
	public Player currentPlayer;
	public int playerCoin;
	public int playerDiamond;
	public bool isOfficialMatchAvailable;

	public SessionStartAnalyticsData(Player player, int coin, int diamond, bool isOfficialMatchReady)
	{
		currentPlayer = player;
		playerCoin = coin;
		playerDiamond = diamond;
		isOfficialMatchAvailable = isOfficialMatchReady;
	}
}

/// <summary>
/// Match start analytics data.
/// </summary>
public struct MatchStartAnalyticsData
{
    public Player CurrentPlayer;
    public Soccer.Tournament.FixtureMatch Match;
    public int PlayerTeamLevel;
    public int OpponentLevel;

    /// <summary>
    /// Star levels are stored in PlayerTeamLevel and OpponentLevel.
    /// </summary>
    public MatchStartAnalyticsData(Player player, Soccer.Tournament.FixtureMatch match, int playerTeamStarLevel, int opponentStarLevel)
    {
        CurrentPlayer = player;
        Match = match;
        PlayerTeamLevel = playerTeamStarLevel;
        OpponentLevel = opponentStarLevel;
    }
}

/// <summary>
/// Match end analytics data.
/// </summary>
public struct MatchEndAnalyticsData
{
	public Player CurrentPlayer;
	public Soccer.Tournament.FixtureMatch Match;
    public int PlayerTeamLevel;
    public int OpponentLevel;
    public int Mood;
    public int QTEStrengthSuccess;
    public int QTESkillSuccess;
    public int QTESpeedSuccess;
    public int QTEStrengthFailed;
    public int QTESkillFailed;
    public int QTESpeedFailed;

    /// <summary>
    /// Mood comes before the team levels, unlike MatchStartAnalyticsData's order. QTE counts left
    /// out default to 0.
    /// </summary>
    public MatchEndAnalyticsData (Player player, Soccer.Tournament.FixtureMatch match, int mood, int playerTeamLevel, int opponentStarLevel, int qteStrengthSuccess = 0, int qteSkillSuccess = 0, int qteSpeedSuccess = 0, int qteStrengthFailed = 0, int qteSkillFailed = 0, int qteSpeedFailed = 0) {
        CurrentPlayer = player;
        Match = match;
        PlayerTeamLevel = playerTeamLevel;
        OpponentLevel = opponentStarLevel;
        Mood = mood;
        QTEStrengthSuccess = qteStrengthSuccess;
        QTEStrengthFailed = qteStrengthFailed;
        QTESkillSuccess = qteSkillSuccess;
        QTESkillFailed = qteSkillFailed;
        QTESpeedSuccess = qteSpeedSuccess;
        QTESpeedFailed = qteSpeedFailed;
    }
}

/// <summary>
/// Transaction non IAP analytics data.
/// </summary>
public struct TransactionNonIAPAnalyticsData
{
	public CurrencyType CurrencyType;
    public TransactionType TransactionType;
    public string TransactionPlace;
	public string ItemID; //Card Box ID or Mood Recovery if any.

	/// <summary>
	/// ItemID defaults to an empty string when no item applies.
	/// </summary>
	public TransactionNonIAPAnalyticsData(CurrencyType currencyType, TransactionType transactionType, string transactionPlace, string itemID = "")
	{
		CurrencyType = currencyType;
		TransactionType = transactionType;
        TransactionPlace = transactionPlace;
		ItemID = itemID;
	}
}

/// <summary>
/// Training analytics event; the type and result are free-form strings.
/// </summary>
public struct TrainingAnalyticsData {
	public string TrainingType;
	public Player CurrentPlayer;
	public string TrainingResult;

	public TrainingAnalyticsData(string trainingType, Player player, string trainingResult) {
		TrainingType = trainingType;
		CurrentPlayer = player;
		TrainingResult = trainingResult;
	}
}

/// <summary>
/// Global parameter data. Send at every event.
/// </summary>
public struct GlobalParameterData
{
	// Used to calculate next event time
	public int LogTime;
	//User's game event count (since the first game event)
	public int EventCount;
	//User's game play days count (since the first game event)
	public int DayCount;
	//User's game session counts
	public int SessionCount;
	//User's total coin
	public int TotalCoin;
	//User's total diamond
	public int TotalDiamond;

	/// <summary>
	/// Initializes a new instance of the <see cref="GlobalParameterData"/> struct.
	/// </summary>
	/// <param name="logTime">time since first app run</param>
	/// <param name="eventCount">User's game event count</param>
	/// <param name="dayCount">User's game play days count</param>
	/// <param name="sessionCount">Incremental session count</param>
	/// <param name="totalCoin">User's total coin</param>
	/// <param name="totalDiamond">User's total diamond</param>
	public GlobalParameterData(int logTime, int eventCount, int dayCount, int sessionCount, int totalCoin, int totalDiamond)
	{
		// Arguments are taken in field order: log time, event, day and session counts, then coin
		// and diamond totals.
		LogTime = logTime;
		EventCount = eventCount;
		DayCount = dayCount;
		SessionCount = sessionCount;
		TotalCoin = totalCoin;
		TotalDiamond =  totalDiamond;
	}
}
