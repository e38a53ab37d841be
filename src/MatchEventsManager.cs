using System;
using Soccer;

/// <summary>
/// The match's events: each raiser calls the handlers of its event, if any.
/// </summary>
public static class MatchEventsManager
{
	public static event Action<bool> OnSetActiveBall;
	public static event Action<PlayerMatchState, object> OnMatchMiniGameStart;
	public static event Action<bool> OnMatchMiniGameFinish;

	public static void SetActiveBall(bool isActive)
	{
		if (OnSetActiveBall != null) OnSetActiveBall(isActive);
	}

	public static void MatchMiniGameStart(PlayerMatchState playerMatchState, object miniGameData)
	{
		if (OnMatchMiniGameStart != null) OnMatchMiniGameStart(playerMatchState, miniGameData);
	}

	public static void MatchMiniGameFinish(bool isSuccess)
	{
		if (OnMatchMiniGameFinish != null) OnMatchMiniGameFinish(isSuccess);
	}
}
