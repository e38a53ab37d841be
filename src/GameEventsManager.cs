/*
 * A static hub of game events: each raiser method calls its event's handlers with its arguments,
 * or does nothing when none are subscribed. Senders and listeners share only these static
 * subscriber lists, so a handler stays subscribed until it is removed. The handlers run at once,
 * in the order they were added, inside the raiser's call, and an exception in one reaches the
 * raiser and stops the handlers after it.
 */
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

	public static event Action<MainMenuCameraPivot> OnChangeCameraPivot;
	public static event Action<Item> OnEquipmentSelected;
	public static event Action<Item.Category> OnShopTab;
	public static event Action OnShopClose;
	public static event Action<Item> OnTryToBuyItem;
	public static event Action<Item> OnItemObtained;
	public static event Action OnStarterPackOffered;
	public static event Action OnStarterPackPurchased;
	public static event Action<AdsPlace> OnFinishWatchAds;
	public static event Action<bool> OnPlayMatch;
	public static event Action OnTrainingOpen;
	public static event Action OnTrainingStart;
	public static event Action<LeisureController.LeisureType> onLeisureStart;
	public static event Action OnLeisureEndEvent;

	public static event Action<bool> OnMatchReady;

	/// <summary>
	/// Only a delegate type, with no event of its own here; MainMenuView types its window show and
	/// hide callbacks with it.
	/// </summary>
	public delegate void WindowEvent(UIWindow window);

	/// <summary>
	/// Carries the finished match event, whether it succeeded, and its result data, passed on as
	/// given.
	/// </summary>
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

	/// <summary>
	/// GameManager answers this: if the item is equipped in its category, the slot goes back to the
	/// category's default item and the stats are rebuilt.
	/// </summary>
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

	/// <summary>
	/// MainMenuCamera takes the pivot's enum value as an index into its pivot array, so the enum's
	/// order must match that array.
	/// </summary>
	public static void ChangeCameraPivot(MainMenuCameraPivot pivot)
	{
		if (OnChangeCameraPivot != null) OnChangeCameraPivot(pivot);
	}

	public static void ChangeModel(Item.Category category, string resourcePath)
	{
		if (OnChangeModel != null) OnChangeModel(category, resourcePath);
	}

	public static void SelectEquipment(Item item)
	{
		if (OnEquipmentSelected != null) OnEquipmentSelected(item);
	}

	public static void ShopTab(Item.Category category)
	{
		if (OnShopTab != null) OnShopTab(category);
	}

	/// <summary>
	/// MainMenuView raises this when the window holding the shop context has finished hiding,
	/// whichever way it was closed.
	/// </summary>
	public static void ShopClose()
	{
		if (OnShopClose != null) OnShopClose();
	}

	public static void TryToBuyItem(Item item)
	{
		if (OnTryToBuyItem != null) OnTryToBuyItem(item);
	}

	/// <summary>
	/// GameManager records a new item's duration, -1 for an item that lasts, and equips it; an item
	/// already owned is only equipped.
	/// </summary>
	public static void ObtainItem(Item item)
	{
		if (OnItemObtained != null) OnItemObtained(item);
	}

	public static void OfferStarterPack()
	{
		if (OnStarterPackOffered != null) OnStarterPackOffered();
	}

	public static void PurchaseStarterPack()
	{
		if (OnStarterPackPurchased != null) OnStarterPackPurchased();
	}

	public static void FinishWatchAds(AdsPlace place)
	{
		if (OnFinishWatchAds != null) OnFinishWatchAds(place);
	}

	/// <summary>
	/// GameManager reads false as an exhibition against a team of the player's league and true as
	/// the team's next official fixture.
	/// </summary>
	public static void PlayMatch(bool isOfficial)
	{
		if (OnPlayMatch != null) OnPlayMatch(isOfficial);
	}

	public static void TrainingOpen()
	{
		if (OnTrainingOpen != null) OnTrainingOpen();
	}

	public static void TrainingStart()
	{
		if (OnTrainingStart != null) OnTrainingStart();
	}

	/// <summary>
	/// LeisureController raises this after the activity is paid for and its window hidden, and
	/// raises LeisureEnd once the leisure duration has passed.
	/// </summary>
	public static void LeisureStart(LeisureController.LeisureType type)
	{
		if (onLeisureStart != null) onLeisureStart(type);
	}

	public static void LeisureEnd()
	{
		if (OnLeisureEndEvent != null) OnLeisureEndEvent();
	}

	public static void MatchReady(bool isReady)
	{
		if (OnMatchReady != null) OnMatchReady(isReady);
	}
}
