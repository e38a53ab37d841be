/*
 * Runs the main menu scene as a single instance: it binds the shared game events, the menu view,
 * its context and the boost context to handlers, and unbinds them all on disable. Window show and
 * hide events slide a right-hand panel out and back, while training and leisure slide the top and
 * bottom panels away. Shop and equipment events move the camera pivot and preview models on the
 * player, and `ResetPlayerModel` puts back what is actually equipped. `Start` records the panels'
 * resting positions, and every later slide moves between those positions and off-screen targets.
 */
using UnityEngine;
using System.Collections.Generic;
using AdvancedInspector;
using Kingmaker.UnityExtensions;
using Soccer;
using com.kleberswf.lib.core;
using DarkTonic.MasterAudio;
using zentemex.binding;
using zentemex.extensions;
using Soccer.binding.contexts;
using Soccer.ui.generic;
using Object = UnityEngine.Object;
using DG.Tweening;
using zentemex.utils;
using MovementEffects;
using SSBall;

/// <summary>
/// Exposes itself through the static `Instance`; the first instance to wake claims it.
/// </summary>
public class MainMenuController : MonoBehaviour {

	[SerializeField] private UILoaderWindow _loaderWindow;
	public UILoaderWindow loaderWindow { get { return _loaderWindow; } }

	[SerializeField] private MainMenuNotificationController _notificationWindowController;

	[Group("Display")]
	[SerializeField] private UIPrematchWindow _prematchWindow;

	[SerializeField] [Group("Display")]
	private UIPanel _topPanel;
	/// <summary>
	/// Resting positions captured in `Start`; each slide-in tweens back to these values.
	/// </summary>
	private Vector3 _topPanelStartPos;
	/// <summary>
	/// Kept so that a new slide can first complete any tween still playing on the same panel.
	/// </summary>
	private Tweener _topPanelTweener;

	[SerializeField] [Group("Display")]
	private UIWidget _bottomPanel;
	private Vector3 _bottomPanelStartPos;
	private Tweener _bottomPanelTweener;

	[SerializeField] [Group("Display")]
	private UIWidget _rightPanel;
	private Vector3 _rightPanelStartPos = Vector3.zero;
	private Tweener _rightPanelTweener;

	[SerializeField] private UIObjectiveWindow _uIObjectiveWindow;

	[SerializeField] private MainMenuView _mainMenuView;
	public MainMenuView mainMenuView { get { return _mainMenuView; } }

	private MainMenuContext _mainMenuContext;

	[SerializeField] private UIBoostView _uiBoostView;
	private BoostViewContext _boostViewContext;

	/// <summary>
	/// Seconds per slide for the right and bottom panels, and for the top panel when it moves out.
	/// </summary>
	private float _moveDuration = 0.25f;
	[SerializeField] private GameObject mainMenuCamera;
	[SerializeField] private GameObject mainMenu3D;

	/// <summary>
	/// Handle of the music started in `OnEnable`, kept so `OnDisable` can stop that same playback.
	/// </summary>
	private PlaySoundResult bgm;
	private AudioManager.AudioName currentBGM;

	private static MainMenuController _instance;
	public static MainMenuController Instance { get { return _instance; } }

	private Player player;
	 

	/// <summary>
	/// A later duplicate removes only this component, not its GameObject. The contexts are fetched
	/// here, before `OnEnable` runs, because that method subscribes to them straight away.
	/// </summary>
	private void Awake() {
		if (Instance == null) {
			_instance = this;
		}
		else {
			Destroy(this);
		}

		_mainMenuContext = _mainMenuView.mainMenuContext;
		_boostViewContext = ContextUtils.GetContext<BoostViewContext>(_uiBoostView.gameObject);
	}

	/// <summary>
	/// Each subscription here has a matching removal in `OnDisable`, so handlers are not added
	/// twice when the object is re-enabled.
	/// </summary>
	private void OnEnable() {
		AudioManager.Instance.Load();
		NotificationManager.Instance.Load();
		GameEventsManager.OnEquipmentSelected += OnEquipmentSelectedHandler;
		GameEventsManager.OnShopClose += OnShopCloseHandler;
		GameEventsManager.OnShopTab += OnShopTabHandler;
		GameEventsManager.OnTryToBuyItem += _OnTryToBuyItem;
		GameEventsManager.OnTrainingStart += _OnTrainingStart;
		GameEventsManager.onLeisureStart += _OnLeisureStart;
		GameEventsManager.OnLeisureEndEvent += _OnLeisureEnd;
		_mainMenuView.onWindowShowBegins += _OnWindowShowBegins;
		_mainMenuView.onWindowHideComplete += _OnWindowHideComplete;
		_mainMenuContext.onShowWindow += _OnShowWindow;
		_mainMenuContext.onStartMatch += PlayMatch;
		_boostViewContext.onShowAdsNotification += _OnShowAdsNotification;
		_boostViewContext.onShowStarterPackNotification += _OnShowStarterPackNotification;
		GameEventsManager.OnStarterPackOffered += _OnStarterPackOffered;
		GameEventsManager.OnStarterPackPurchased += _OnStarterPackPurchased;
		UIManager.onQuitGame += _OnQuitGame;
		MissionManager.OnMissionPopulateEvent += _uIObjectiveWindow.Populate;
		StartSound();
	}

	private void OnDisable() {
		GameEventsManager.OnEquipmentSelected -= OnEquipmentSelectedHandler;
		GameEventsManager.OnShopClose -= OnShopCloseHandler;
		GameEventsManager.OnShopTab -= OnShopTabHandler;
		GameEventsManager.OnTryToBuyItem -= _OnTryToBuyItem;
		GameEventsManager.OnTrainingStart -= _OnTrainingStart;
		GameEventsManager.onLeisureStart -= _OnLeisureStart;
		GameEventsManager.OnLeisureEndEvent -= _OnLeisureEnd;
		_mainMenuView.onWindowShowBegins -= _OnWindowShowBegins;
		_mainMenuView.onWindowHideComplete -= _OnWindowHideComplete;
		_mainMenuContext.onShowWindow -= _OnShowWindow;
		_mainMenuContext.onStartMatch -= PlayMatch;
		_boostViewContext.onShowAdsNotification -= _OnShowAdsNotification;
		_boostViewContext.onShowStarterPackNotification -= _OnShowStarterPackNotification;
		GameEventsManager.OnStarterPackOffered -= _OnStarterPackOffered;
		GameEventsManager.OnStarterPackPurchased -= _OnStarterPackPurchased;
		UIManager.onQuitGame -= _OnQuitGame;
		MissionManager.OnMissionPopulateEvent -= _uIObjectiveWindow.Populate;
		StopSound();
	}


	private void _OnStarterPackOffered() {
		_notificationWindowController.ShowStarterPackNotification();
	}

	/// <summary>
	/// Looks up the starter-pack item and passes its `price` to the player's `UpdateMoney` or
	/// `UpdateFootbucks`, depending on its currency; any other currency does nothing.
	/// </summary>
	private void _OnStarterPackPurchased() {

		Item item = Singleton<ItemDataManager>.Instance.GetItem("diamondsstarterpacknew");
		int amount = item.price;

		switch (item.currency) {
			case Item.Currency.Money:
				Singleton<GameManager>.Instance.player.UpdateMoney(amount);
				break;
			case Item.Currency.Footbucks:
				Singleton<GameManager>.Instance.player.UpdateFootbucks(amount);
				break;
		}
	}

	private void _OnShowAdsNotification() {
		_notificationWindowController.ShowWindow(MainMenuNotificationController.WindowId.AdsBoost.ToString());
	}

	private void _OnShowStarterPackNotification() {
		_notificationWindowController.ShowWindow(MainMenuNotificationController.WindowId.StarterPack.ToString());
	}

	private void _OnTryToBuyItem(Item item) {
		_notificationWindowController.ShowPurchaseConfirmation(item);
	}

	private void _OnQuitGame() {
		_notificationWindowController.ShowWindow(MainMenuNotificationController.WindowId.Exit.ToString());
	}

	/// <summary>
	/// Plays the track chosen by the stored id, then picks a different id for the next visit. For
	/// example, if the stored id is 1, the loop keeps drawing until it gets 0 or 2.
	/// </summary>
	private void StartSound() {
		int newBGM = GameValues.mainMenuBGMId;

		// An id other than 0, 1 or 2 leaves `currentBGM` at whatever value it already held.
		if (newBGM == 0)
			currentBGM = AudioManager.AudioName.BGM_MainMenu;
		else if (newBGM == 1)
			currentBGM = AudioManager.AudioName.BGM_MainMenu2;
		else if(newBGM == 2)
			currentBGM = AudioManager.AudioName.BGM_MainMenu3;

		bgm = AudioManager.PlaySound(currentBGM);
		// `Random.Range` with int bounds excludes the upper bound, so this draws 0, 1 or 2. If the
		// stored id is outside that range, the first draw already ends the loop.
		do {
			newBGM = UnityEngine.Random.Range(0, 3);
		} while (newBGM == GameValues.mainMenuBGMId);
		GameValues.mainMenuBGMId = newBGM;
	}

	private void StopSound(){
		AudioManager.StopSound (bgm);
	}

	/// <summary>
	/// `player` must be set before `ResetPlayerModel`, which reads its equipment.
	/// </summary>
	private void Start() {
		player = Singleton<GameManager>.Instance.player;
		ResetPlayerModel();

		SaveManager.Save();

		// These must be captured before any slide, since every slide target is computed from them.
		_topPanelStartPos = _topPanel.transform.localPosition;
		_bottomPanelStartPos = _bottomPanel.transform.localPosition;
		_rightPanelStartPos = _rightPanel.transform.localPosition;

		// Set Sound
		AudioManager.Instance.MuteBgm(!SaveManager.musicState);
		AudioManager.Instance.MuteSfx(!SaveManager.sfxState);
	}

	/// <summary>
	/// Stops any pending slide-in first, so a slide-in that fires late cannot undo this slide-out.
	/// </summary>
	private void _OnWindowShowBegins(UIWindow window) {
		Timing.KillCoroutines("RIGHT_PANEL_IN");
		Timing.RunCoroutine(_RightPanelOut(window), "RIGHT_PANEL_OUT");
	}

	private void _OnWindowHideComplete(UIWindow window) {
		Timing.KillCoroutines("RIGHT_PANEL_OUT");
		Timing.RunCoroutine(_RightPanelIn(window), "RIGHT_PANEL_IN");

		// Only hiding a `TrainingViewModel` window brings back the top and bottom panels that
		// `_OnTrainingStart` slid away.
		if (window is TrainingViewModel) {
			_MoveInTopAndBottom();
		}
	}

	private void _OnShowWindow(string windowId) {
		_mainMenuView.GetWindow(windowId).Show();
	}

	/// <summary>
	/// Waits one frame before checking the back-button stack, so the new window has a chance to be
	/// pushed first. If a different window is on top, the panel stays where it is.
	/// </summary>
	private IEnumerator<float> _RightPanelOut(UIWindow window) {
		yield return 0f;
		Stack<IBackButtonListener> backButtonListeners = Singleton<UIManager>.Instance.backButtonListeners;

		if (backButtonListeners.Count > 0 && (UIWindow)backButtonListeners.Peek() != window) {
			yield break;
		}

		if (_rightPanelTweener != null && _rightPanelTweener.IsPlaying()) {
			_rightPanelTweener.Complete();
		}
		// Moves the panel right by 2.25 screen widths; for example, with a 1080-pixel-wide screen
		// the target x is the start x + 2430. The callback disables the panel's colliders, so it
		// cannot be tapped while hidden.
		_rightPanelTweener = _rightPanel.DOCustomLocalMove(_rightPanelStartPos.WithX(_rightPanelStartPos.x + Screen.width * 2.25f), _moveDuration, 
			() => GeneralUtils.EnableColliders(_rightPanel.gameObject, false));
		_rightPanelTweener.SetEase(Ease.InQuad);
		_rightPanelTweener.Play();
	}

	/// <summary>
	/// With no window (the leisure-end case), the stack check is skipped and the panel always
	/// returns. Its colliders are enabled again by the callback.
	/// </summary>
	private IEnumerator<float> _RightPanelIn(UIWindow window = null) {
		yield return 0f;
		Stack<IBackButtonListener> backButtonListeners = Singleton<UIManager>.Instance.backButtonListeners;

		if (window != null && backButtonListeners.Count > 0 && (UIWindow)backButtonListeners.Peek() != window) {
			yield break;
		}

		if (_rightPanelTweener != null && _rightPanelTweener.IsPlaying()) {
			_rightPanelTweener.Complete();
		}

		_rightPanelTweener = _rightPanel.DOCustomLocalMove(_rightPanelStartPos, _moveDuration, null,
											() => GeneralUtils.EnableColliders(_rightPanel.gameObject, true));
		_rightPanelTweener.Play();
	}

	private void _OnTrainingStart() {
		_MoveOutTopAndBottom();
	}

	/// <summary>
	/// Hides the 3D menu scene and its camera while leisure runs. The music volume is changed only
	/// when music is enabled.
	/// </summary>
	private void _OnLeisureStart(LeisureController.LeisureType type) {
		_MoveOutTopAndBottom();
		mainMenuCamera.SetActive(false);
		mainMenu3D.SetActive(false);
		if (SaveManager.musicState) {
			AudioManager.Instance.SetVolume(AudioManager.AudioGroupName.BGM_MENU, 0.25f, 0.4f);
		}
	}

	/// <summary>
	/// Undoes `_OnLeisureStart`: it restores the panels and the 3D scene, and sets the menu music
	/// volume with 0.8 where the start handler used 0.4.
	/// </summary>
	private void _OnLeisureEnd() {
		_MoveInTopAndBottom();
		mainMenuCamera.SetActive(true);
		mainMenu3D.SetActive(true);
		// Tagged like the window slide-in, so a window that starts showing can stop it.
		Timing.RunCoroutine(_RightPanelIn(), "RIGHT_PANEL_IN");
		if (SaveManager.musicState) {
			AudioManager.Instance.SetVolume(AudioManager.AudioGroupName.BGM_MENU, 0.25f, 0.8f);
		}
	}

	

	/// <summary>
	/// Any tween still playing is completed before the new one starts, so a panel never has two
	/// tweens fighting over its position. The top panel's tween here takes 0.5 seconds, twice
	/// `_moveDuration`.
	/// </summary>
	private void _MoveInTopAndBottom() {
		if (_topPanelTweener != null && _topPanelTweener.IsPlaying()) {
			_topPanelTweener.Complete();
		}
		_topPanelTweener = _topPanel.DOCustomLocalMove(_topPanelStartPos, 0.5f,
											() => GeneralUtils.EnableColliders(_topPanel.gameObject, true));
		_topPanelTweener.Play();

		if (_bottomPanelTweener != null && _bottomPanelTweener.IsPlaying()) {
			_bottomPanelTweener.Complete();
		}
		_bottomPanelTweener = _bottomPanel.DOCustomLocalMove(_bottomPanelStartPos, _moveDuration, null,
											() => GeneralUtils.EnableColliders(_bottomPanel.gameObject, true));
		_bottomPanelTweener.Play();
	}

	/// <summary>
	/// Slides the top panel up by half the screen height and the bottom panel down by a quarter of
	/// it. For example, with a 1920-pixel-high screen that is +960 and −480. Colliders are disabled
	/// while the panels are away.
	/// </summary>
	private void _MoveOutTopAndBottom() {

		// Top
		if (_topPanelTweener != null && _topPanelTweener.IsPlaying()) {
			_topPanelTweener.Complete();
		}
		_topPanelTweener = _topPanel.DOCustomLocalMove(_topPanelStartPos.WithY(_topPanelStartPos.y +  Screen.height * 0.5f), _moveDuration, 
			() => GeneralUtils.EnableColliders(_topPanel.gameObject, false));
		_topPanelTweener.SetEase(Ease.InQuad);
		_topPanelTweener.Play();

		// Bottom
		if (_bottomPanelTweener != null && _bottomPanelTweener.IsPlaying()) {
			_bottomPanelTweener.Complete();
		}
		_bottomPanelTweener = _bottomPanel.DOCustomLocalMove(_bottomPanelStartPos.WithY(_bottomPanelStartPos.y -  Screen.height * 0.25f), _moveDuration, null,
			() => GeneralUtils.EnableColliders(_bottomPanel.gameObject, false));
		_bottomPanelTweener.SetEase(Ease.InQuad);
		_bottomPanelTweener.Play();
	}

	/// <summary>
	/// Compares exact runtime types, so a subclass of `Hair` or the other types takes the final
	/// branch. Only the four matched types swap a model; any other item just moves the camera pivot
	/// to the full body and plays an animation.
	/// </summary>
	public void OnEquipmentSelectedHandler(Item item) {
		System.Type type = item.GetType();
		if (type == typeof(Hair)) {
			GameEventsManager.ChangeCameraPivot(MainMenuCameraPivot.Hair);
			GameEventsManager.PlayMainMenuAnimation(MainMenuAnimationState.PutOnHair);
			GameEventsManager.ChangeModel(Item.Category.Hair, ((Hair)item).resourcePath.ToString());
		}
		else if (type == typeof(FacialHair)) {
			GameEventsManager.ChangeCameraPivot(MainMenuCameraPivot.Face);
			GameEventsManager.PlayMainMenuAnimation(MainMenuAnimationState.PutOnHair);
			GameEventsManager.ChangeModel(Item.Category.FacialHair, ((FacialHair)item).resourcePath.ToString());
		}
		else if (type == typeof(Boots)) {
			GameEventsManager.ChangeCameraPivot(MainMenuCameraPivot.Shoes);
			GameEventsManager.PlayMainMenuAnimation(MainMenuAnimationState.PutOnShoes);
			GameEventsManager.ChangeModel(Item.Category.Boots, ((Boots)item).resourcePath.ToString());
		}
		else if (type == typeof(TrainingKit)) {
			GameEventsManager.ChangeCameraPivot(MainMenuCameraPivot.Body);
			GameEventsManager.PlayMainMenuAnimation(MainMenuAnimationState.PutOnHair);
			GameEventsManager.ChangeModel(Item.Category.TrainingKit, ((TrainingKit)item).resourcePath.ToString());
		}
		else {
			GameEventsManager.ChangeCameraPivot(MainMenuCameraPivot.FullBody);
			GameEventsManager.PlayMainMenuAnimation(MainMenuAnimationState.PutOnHair);
		}
	}

	/// <summary>
	/// Frames the camera on the body part for the tab, then puts back the equipped models, dropping
	/// any item previewed earlier.
	/// </summary>
	public void OnShopTabHandler(Item.Category itemCategory) {
		switch (itemCategory) {
			case Item.Category.Hair:
				GameEventsManager.ChangeCameraPivot(MainMenuCameraPivot.Hair);
				GameEventsManager.PlayMainMenuAnimation(MainMenuAnimationState.PutOnHair);
				break;
			case Item.Category.FacialHair:
				GameEventsManager.ChangeCameraPivot(MainMenuCameraPivot.Face);
				GameEventsManager.PlayMainMenuAnimation(MainMenuAnimationState.PutOnHair);
				break;
			case Item.Category.Boots:
				GameEventsManager.ChangeCameraPivot(MainMenuCameraPivot.Shoes);
				GameEventsManager.PlayMainMenuAnimation(MainMenuAnimationState.PutOnShoes);
				break;
			case Item.Category.TrainingKit:
				GameEventsManager.ChangeCameraPivot(MainMenuCameraPivot.Body);
				GameEventsManager.PlayMainMenuAnimation(MainMenuAnimationState.PutOnHair);
				break;
			default:
				GameEventsManager.ChangeCameraPivot(MainMenuCameraPivot.FullBody);
				GameEventsManager.PlayMainMenuAnimation(MainMenuAnimationState.PutOnHair);
				break;
		}

		ResetPlayerModel();
	}

	/// <summary>
	/// Returns the camera to the full body and discards previews, so the model matches the saved
	/// equipment again.
	/// </summary>
	public void OnShopCloseHandler() {
		GameEventsManager.ChangeCameraPivot(MainMenuCameraPivot.FullBody);
		ResetPlayerModel();
	}

	/// <summary>
	/// Pushes the player's currently equipped hair, facial hair, kit and boots to the model, one
	/// category after another. Each call casts the equipped item to that category's class to read
	/// its `resourcePath`.
	/// </summary>
	private void ResetPlayerModel() {
		GameEventsManager.ChangeModel(Item.Category.Hair, ((Hair)player.Equipment.GetItem(Item.Category.Hair)).resourcePath.ToString());
		GameEventsManager.ChangeModel(Item.Category.FacialHair, ((FacialHair)player.Equipment.GetItem(Item.Category.FacialHair)).resourcePath.ToString());
		GameEventsManager.ChangeModel(Item.Category.TrainingKit, ((TrainingKit)player.Equipment.GetItem(Item.Category.TrainingKit)).resourcePath.ToString());
		GameEventsManager.ChangeModel(Item.Category.Boots, ((Boots)player.Equipment.GetItem(Item.Category.Boots)).resourcePath.ToString());
	}

	public void ShowPrematchWindow() {
	}

	/// <summary>
	/// Raises the match event before the scene load starts, so listeners still run while the menu
	/// scene is active.
	/// </summary>
	public void PlayMatch(bool isOfficial) {
		GameEventsManager.PlayMatch(isOfficial);
		SceneController.instance.LoadScene(SceneController.SceneEnums.Match);
	}

	public void PurchaseItem(Item item) { }
}
