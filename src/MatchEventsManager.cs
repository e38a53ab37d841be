/*
 * Decouples the match's senders from its listeners through static events. Code anywhere subscribes
 * with += and a sender calls the matching static method, which runs the handlers of that event in
 * subscription order on the caller's thread, or does nothing when none is subscribed. The events
 * cover match phases, mini-games, cutscenes and animation, the camera, field and match speed, and
 * the scoreboard texts. Besides the handler lists no state is kept, so a raise that happens before
 * a listener subscribes is never replayed to it. UpdateLeagueMatchResult differs from the raisers:
 * it closes the current tournament match and saves.
 */
using System;
using Soccer;
using Soccer.Tournament;

/// <summary>
/// The match's events: each raiser calls the handlers of its event, if any.
/// </summary>
public static class MatchEventsManager
{
	/// <summary>
	/// Being static, each handler list lives as long as the program: a subscriber whose object is
	/// destroyed stays on the list, and is still called by every raise, until it removes itself
	/// with -=.
	/// </summary>
	public static event Action<bool> OnSetActiveBall;
	public static event Action<PlayerMatchState, object> OnMatchMiniGameStart;
	public static event Action<bool> OnMatchMiniGameFinish;
	public static event Action OnEnterMatch;
	public static event Action OnStartMatch;
	public static event Action OnExitMatch;
	public static event Action OnEnterHalfTime;
	public static event Action OnExitHalfTime;
	public static event Action OnEnterFullTime;
	public static event Action OnExitFullTime;
	public static event Action OnEnterExtraHalfTime;
	public static event Action OnExitExtraHalfTime;
	public static event Action OnEnterExtraFullTime;
	public static event Action OnExitExtraFullTime;
	/// <summary>
	/// Handlers receive the new action type, the previous one, the next player state, which side
	/// has the ball, whether an animation delay applies, and a minimum and maximum tick delay, in
	/// exactly the order MatchActionStateChanged passes them.
	/// </summary>
	public static event Action<MatchActionType, MatchActionType, PlayerMatchState, BallPosession, bool, float, float> OnMatchActionStateChanged;
	public static event Action<MatchActionPhase, float, float> OnMatchActionPhaseChanged;
	public static event Action<PlayerMatchState> OnAddPlayerChance;
	public static event Action<PlayerMatchState> OnPlayerChanceSuccess;
	public static event Action OnPlayerAssistSuccess;
	public static event Action<string, int> OnPlayerUpdateRecords;
	public static event Action OnPauseTick;
	public static event Action OnResumeTick;
	public static event Action OnMatchCutsceneStart;
	public static event Action OnMatchCutsceneEnd;
	public static event Action OnCutsceneIntroBegin;
	public static event Action OnCutsceneIntroEnd;
	public static event Action<MatchCutsceneState> OnPlayCutsceneAnimation;
	public static event Action<MatchAnimationState> OnPlayMatchAnimation;
	public static event Action<float> OnSetAnimatorSpeed;
	public static event Action OnResetRunEvent;
	public static event Action OnDisableAnimationRunEvent;
	public static event Action OnEnableAnimationTriggerEvent;
	public static event Action OnDisableAnimationTriggerEvent;
	public static event Action OnTriggerStateFixEvent;
	public static event Action<MatchCameraPosition> OnSetCameraPosition;
	public static event Action<MatchCameraTrigger> OnTriggerCameraAnimation;
	public static event Action<Item.Category, string> OnChangeEnemyModel;
	public static event Action<float> OnSetFieldSpeed;
	public static event Action OnToggleFieldSpeedLock;
	public static event Action<float> OnSetMatchSpeed;
	/// <summary>
	/// Time and score arrive as ready-made text, so any formatting is done by the sender and not by
	/// the handlers.
	/// </summary>
	public static event Action<string> OnSetMatchTime;
	/// <summary>
	/// Handlers get the caller's own array, not a copy, so a handler that changes its entries
	/// changes them for the caller and for every handler called after it.
	/// </summary>
	public static event Action<string[]> OnSetMatchTeamName;
	public static event Action<string> OnUpdateMatchScore;
	public static event Action<ReportID> OnReportMatch;
	public static event Action<TextEffectType, bool> OnMatchTextEffect;
	public static event Action<TextEffectType> OnHideTextEffect;

	public static void SetActiveBall(bool isActive)
	{
		// The null check lets a raise with no subscribers pass silently, since invoking a null
		// delegate throws a NullReferenceException; with subscribers, an exception in one handler
		// stops the handlers after it and reaches the caller.
		if (OnSetActiveBall != null) OnSetActiveBall(isActive);
	}

	/// <summary>
	/// The mini-game data travels as object, so each handler casts it to the type it expects; a
	/// failed cast throws inside that handler and the handlers after it are not run.
	/// </summary>
	public static void MatchMiniGameStart(PlayerMatchState playerMatchState, object miniGameData)
	{
		if (OnMatchMiniGameStart != null) OnMatchMiniGameStart(playerMatchState, miniGameData);
	}

	public static void MatchMiniGameFinish(bool isSuccess)
	{
		if (OnMatchMiniGameFinish != null) OnMatchMiniGameFinish(isSuccess);
	}

	public static void EnterMatch()
	{
		if (OnEnterMatch != null) OnEnterMatch();
	}

	public static void StartMatch()
	{
		if (OnStartMatch != null) OnStartMatch();
	}

	public static void ExitMatch()
	{
		if (OnExitMatch != null) OnExitMatch();
	}

	public static void EnterHalfTime()
	{
		if (OnEnterHalfTime != null) OnEnterHalfTime();
	}

	public static void ExitHalfTime()
	{
		if (OnExitHalfTime != null) OnExitHalfTime();
	}

	public static void EnterFullTime()
	{
		if (OnEnterFullTime != null) OnEnterFullTime();
	}

	public static void ExitFullTime()
	{
		if (OnExitFullTime != null) OnExitFullTime();
	}

	public static void EnterExtraHalfTime()
	{
		if (OnEnterExtraHalfTime != null) OnEnterExtraHalfTime();
	}

	public static void ExitExtraHalfTime()
	{
		if (OnExitExtraHalfTime != null) OnExitExtraHalfTime();
	}

	public static void EnterExtraFullTime()
	{
		if (OnEnterExtraFullTime != null) OnEnterExtraFullTime();
	}

	public static void ExitExtraFullTime()
	{
		if (OnExitExtraFullTime != null) OnExitExtraFullTime();
	}

	/// <summary>
	/// Passing the previous action type with the new one lets a handler react to the change without
	/// remembering the last value; nothing here compares them, so the two may be equal.
	/// </summary>
	public static void MatchActionStateChanged(MatchActionType matchActionType, MatchActionType previousMatchActionType, PlayerMatchState nextPlayerState, BallPosession ballPosession, bool isAnimationDelay, float minTickDelay, float maxTickDelay)
	{
		if (OnMatchActionStateChanged != null) OnMatchActionStateChanged(matchActionType, previousMatchActionType, nextPlayerState, ballPosession, isAnimationDelay, minTickDelay, maxTickDelay);
	}

	public static void MatchActionPhaseChanged(MatchActionPhase matchActionPhase, float minTickDelay, float maxTickDelay)
	{
		if (OnMatchActionPhaseChanged != null) OnMatchActionPhaseChanged(matchActionPhase, minTickDelay, maxTickDelay);
	}

	public static void AddPlayerChance(PlayerMatchState playerMatchState)
	{
		if (OnAddPlayerChance != null) OnAddPlayerChance(playerMatchState);
	}

	public static void PlayerChanceSuccess(PlayerMatchState playerMatchState)
	{
		if (OnPlayerChanceSuccess != null) OnPlayerChanceSuccess(playerMatchState);
	}

	public static void PlayerAssistSuccess()
	{
		if (OnPlayerAssistSuccess != null) OnPlayerAssistSuccess();
	}

	public static void MatchCutsceneStart()
	{
		if (OnMatchCutsceneStart != null) OnMatchCutsceneStart();
	}

	public static void MatchCutsceneEnd()
	{
		if (OnMatchCutsceneEnd != null) OnMatchCutsceneEnd();
	}

	public static void CutsceneIntroBegin()
	{
		if (OnCutsceneIntroBegin != null) OnCutsceneIntroBegin();
	}

	public static void CutsceneIntroEnd()
	{
		if (OnCutsceneIntroEnd != null) OnCutsceneIntroEnd();
	}

	public static void PlayCutsceneAnimation(MatchCutsceneState matchCutsceneState)
	{
		if (OnPlayCutsceneAnimation != null) OnPlayCutsceneAnimation(matchCutsceneState);
	}

	public static void PlayMatchAnimation(MatchAnimationState matchAnimationState)
	{
		if (OnPlayMatchAnimation != null) OnPlayMatchAnimation(matchAnimationState);
	}

	public static void SetAnimatorSpeed(float animatorSpeed)
	{
		if (OnSetAnimatorSpeed != null) OnSetAnimatorSpeed(animatorSpeed);
	}

	public static void ResetRunEvent()
	{
		if (OnResetRunEvent != null) OnResetRunEvent();
	}

	public static void DisableAnimationRunEvent()
	{
		if (OnDisableAnimationRunEvent != null) OnDisableAnimationRunEvent();
	}

	public static void EnableAnimationTrigger()
	{
		if (OnEnableAnimationTriggerEvent != null) OnEnableAnimationTriggerEvent();
	}

	public static void DisableAnimationTrigger()
	{
		if (OnDisableAnimationTriggerEvent != null) OnDisableAnimationTriggerEvent();
	}

	public static void TriggerStateFix()
	{
		if (OnTriggerStateFixEvent != null) OnTriggerStateFixEvent();
	}

	public static void SetCameraPosition(MatchCameraPosition matchCameraPosition)
	{
		if (OnSetCameraPosition != null) OnSetCameraPosition(matchCameraPosition);
	}

	public static void TriggerCameraAnimation(MatchCameraTrigger matchCameraTrigger)
	{
		if (OnTriggerCameraAnimation != null) OnTriggerCameraAnimation(matchCameraTrigger);
	}

	public static void SetFieldSpeed(float scrollSpeed)
	{
		if (OnSetFieldSpeed != null) OnSetFieldSpeed(scrollSpeed);
	}

	/// <summary>
	/// A toggle carries no value, so each listener flips whatever lock state it holds: two raises
	/// restore it, and a listener that subscribes between raises can end up out of step with the
	/// others.
	/// </summary>
	public static void ToggleFieldSpeedLock()
	{
		if (OnToggleFieldSpeedLock != null) OnToggleFieldSpeedLock();
	}

	public static void SetMatchSpeed(float matchSpeed)
	{
		if (OnSetMatchSpeed != null) OnSetMatchSpeed(matchSpeed);
	}

	public static void SetMatchTime(string timeText)
	{
		if (OnSetMatchTime != null) OnSetMatchTime(timeText);
	}

	public static void SetMatchTeamName(string[] teamNames)
	{
		if (OnSetMatchTeamName != null) OnSetMatchTeamName(teamNames);
	}

	public static void UpdateMatchScore(string score)
	{
		if (OnUpdateMatchScore != null) OnUpdateMatchScore(score);
	}

	public static void ReportMatch(ReportID reportID)
	{
		if (OnReportMatch != null) OnReportMatch(reportID);
	}

	public static void MatchTextEffect(TextEffectType textEffectType, bool isPersistent)
	{
		if (OnMatchTextEffect != null) OnMatchTextEffect(textEffectType, isPersistent);
	}

	public static void HideTextEffect(TextEffectType textEffectType)
	{
		if (OnHideTextEffect != null) OnHideTextEffect(textEffectType);
	}

	public static void ResumeTick()
	{
		if (OnResumeTick != null) OnResumeTick();
	}

	/// <summary>
	/// The match the player played is finished in its tournament, the rest of that week is played
	/// out, and the world is saved.
	/// </summary>
	public static void UpdateLeagueMatchResult()
	{
		FixtureMatch match = TournamentModel.GetCurrentMatch();
		// The played match is finished before the week's other games are simulated and before the
		// save, so the saved data already holds its result.
		TournamentController.FinishMatch(match);
		// Exhibition matches are still finished and saved, but they neither play out the rest of
		// the week nor count toward the team's tournament progress.
		if (!TournamentController.isExhibitionMatch(match)) {
			TournamentController.SimulateWeekGame(match.MatchOwner);
			// Where the player's team stands in the tournament: winning it earns its trophy.
			TournamentController.CheckTeamProgressOnTournament(GameManager.Instance.player.CurrentTeamName, match.MatchOwner);
		}
		// Saving comes last and runs for every match, after all results of this call are in.
		TournamentModel.SaveData();
	}
}
