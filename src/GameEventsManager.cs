using System;
using SSBall;
using Soccer.ui.generic;

/// <summary>
/// The game's events: each raiser calls the handlers of its event, if any.
/// </summary>
public static class GameEventsManager
{
	public static event Action<AttributType, int> OnAttributeViewUpdateEvent;
	public static event Action<Item> OnItemEquipped;
	public static event Action<string> OnItemDepleted;
	public static event Action<string> OnTeamChange;
	public static event Action OnToggleMission;
	public static event Action<Item.Category, string> OnChangeModel;
	public static event Action<bool> OnDumbbellChanged;
	public static event Action<bool> OnSetActiveBall;

	public static event Action<MainMenuAnimationState> OnPlayMainMenuAnimation;
	public static event Action OnChangePosession;
	public static event Action OnRandomizePosession;

	public delegate void WindowEvent(UIWindow window);

	public delegate void MatchEventFinishDelegate(PlayerStateControl matchEvent, bool isSuccess, ControlResult data);
	public static event MatchEventFinishDelegate OnMatchEventFinishEvent;

	public static void UpdatePlayerAttributeView(AttributType attributType, int value)
	{
		if (OnAttributeViewUpdateEvent != null) OnAttributeViewUpdateEvent(attributType, value);
	}

	public static void EquipItem(Item item)
	{
		if (OnItemEquipped != null) OnItemEquipped(item);
	}

	public static void DepleteItem(string itemId)
	{
		if (OnItemDepleted != null) OnItemDepleted(itemId);
	}

	public static void ChangeTeam(string teamName)
	{
		if (OnTeamChange != null) OnTeamChange(teamName);
	}

	public static void ToggleMission()
	{
		if (OnToggleMission != null) OnToggleMission();
	}

	public static void MatchEventFinish(PlayerStateControl matchEvent, bool isSuccess, ControlResult data)
	{
		if (OnMatchEventFinishEvent != null) OnMatchEventFinishEvent(matchEvent, isSuccess, data);
	}

	public static void PlayMainMenuAnimation(MainMenuAnimationState mainMenuAnimationState)
	{
		if (OnPlayMainMenuAnimation != null) OnPlayMainMenuAnimation(mainMenuAnimationState);
	}

	public static void RandomizePosession()
	{
		if (OnRandomizePosession != null) OnRandomizePosession();
	}
}
