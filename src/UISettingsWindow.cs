/*
 * Runs the settings window: audio toggles persisted through SaveManager, a language popup, buttons
 * for a store page and a support mail, and a credits panel that scrolls itself. Start fills the
 * toggles and the language list, builds the credits text from a JSON resource, then sets _isInit
 * so the toggle callbacks ignore changes that arrive before setup finishes. OnEnable wires the
 * handlers and restarts the credits roll after one second; OnDisable unhooks them and stops the
 * roll. Pressing the credits drag area pauses the roll, and releasing it resumes from the current
 * position.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using AdvancedInspector;
using RenlaBex;
using zentemex.extensions;
using MovementEffects;
using Newtonsoft.Json;
using Soccer;
using Soccer.Localization;
using Soccer.ui;
using Soccer.ui.generic;
using Fentaza.Utilities;
using UnityEngine;

public class UISettingsWindow : UIToggledWindow {

	/// <summary>
	/// Begin and Stop share this tag, and Begin kills any running roll first, so at most one roll
	/// coroutine runs.
	/// </summary>
	private const string _rollCreditsTag = "ROLL_CREDITS";

	#region AUDIO

	[SerializeField, Group("Audio")]
	private UIToggle _toggleMusic;

	[SerializeField, Group("Audio")]
	private UILabel _labelMusic;

	[SerializeField, Group("Audio")]
	private UILabel _labelSfx;

	[SerializeField, Group("Audio")]
	private UIToggle _toggleSFX;

	#endregion

	#region WEB

	[Group("Web"), SerializeField]
	private UIButton _buttonMoreGames;

	[SerializeField, Group("Web")]
	private UIButton _buttonContactUs;

	#endregion

	#region CREDITS

	[Group("Credits"), SerializeField]
	private UILabel _creditsLabel;

	/// <summary>
	/// Seconds needed for the scroll bar to go from 0 to 1.
	/// </summary>
	[Group("Credits"), SerializeField]
	private float _creditsRollDuration = 30f;

	[Group("Credits"), SerializeField]
	private Color _defaultTitleColor;

	[Group("Credits"), SerializeField]
	private UIDragScrollView _creditsDragView;

	[Group("Credits"), SerializeField]
	private UIProgressBar _creditsScrollBar;

	[Group("Credits"), SerializeField]
	private string _dataFileName = "Credits";

	[Group("Credits"), SerializeField]
	private string _dataLoadPath = "Data";

	[Group("Credits"), SerializeField]
	private string _creditsTextPath;

	[Group("Credits"), SerializeField]
	private UIDragScrollView _creditsDragScrollView;

	private StringBuilder _stringBuilder;

	#endregion

	#region LOCALIZATION

	[Group("Localization"), SerializeField]
	private UIPopupList _popupListLanguages;

	[Group("Localization"), SerializeField]
	private UILabel _labelCurrentLanguage;

	[SerializeField, Group("Localization")]
	private UISprite _spriteNationality;

	#endregion


	private bool _isInit;

	private void Start() {
		_InitAudioToggles ();
		_InitLocalization ();
		_LoadCreditsData ();

		_isInit = true;
	}

	void OnEnable() {
		EventDelegate.Add (_toggleMusic.onChange, _OnSoundToggle);
		EventDelegate.Add (_toggleSFX.onChange, _OnSoundToggle);
		EventDelegate.Add (_buttonMoreGames.onClick, _ShowMoreGames);
		EventDelegate.Add (_buttonContactUs.onClick, _ContactUs);
		EventDelegate.Add(_popupListLanguages.onChange, _OnLanguageSelected);
		UICamera.onPress += _OnPress;

		// Each time the window opens, the credits restart from the top after a one-second pause.
		_creditsScrollBar.value = 0f;
		_BeginRollCredits(1f);
	}

	void OnDisable() {
		EventDelegate.Remove (_toggleMusic.onChange, _OnSoundToggle);
		EventDelegate.Remove (_toggleSFX.onChange, _OnSoundToggle);
		EventDelegate.Remove (_buttonMoreGames.onClick, _ShowMoreGames);
		EventDelegate.Remove (_buttonContactUs.onClick, _ContactUs);
		EventDelegate.Remove(_popupListLanguages.onChange, _OnLanguageSelected);
		UICamera.onPress -= _OnPress;
		_StopRollCredits ();
		_creditsDragScrollView.enabled = false;
	}

	private void _InitAudioToggles() {
		_toggleMusic.Set (SaveManager.musicState, false);
		_toggleSFX.Set (SaveManager.sfxState, false);
	}

	private void _OnSoundToggle() {
		// Changes before Start finishes are ignored, so restoring the saved state neither writes
		// it back nor mutes audio.
		if (!_isInit) return;
		UIToggle toggled = UIToggle.current;

		if (toggled == _toggleMusic) {
			// A checked toggle means sound on, so mute is the inverse of its value.
			AudioManager.Instance.MuteBgm(!toggled.value);
			SaveManager.musicState = toggled.value;

		} else if (toggled == _toggleSFX) {
			AudioManager.Instance.MuteSfx(!toggled.value);
			SaveManager.sfxState = toggled.value;
		}
	}

	private void _ShowMoreGames() {
		Application.OpenURL("https://play.google.com/store/apps/dev?id=DEVELOPER_ID");
	}

	private void _ContactUs() {
		UserSupport.SendSupportEmail ();
	}

	private void _InitLocalization() {
		// The popup lists every Language value by its string value, in enum order.
		Array values = Enum.GetValues(typeof(SoccerLocalizationController.Language));

		_popupListLanguages.items = new List<string>();
		foreach (object value in values) {
			SoccerLocalizationController.Language lang = (SoccerLocalizationController.Language) value;
			_popupListLanguages.items.Add(StringEnum.GetStringValue (lang));
		}

		_popupListLanguages.value = SoccerLocalizationController.GetCurrentLanguageName();
	}

	private void _OnLanguageSelected() {
		string langStr = UIPopupList.current.value;
		SoccerLocalizationController.Language lang = SoccerLocalizationController.GetLanguageEnum (langStr);
		_spriteNationality.spriteName = SoccerLocalizationController.instance.GetSpriteName (lang);
		SoccerLocalizationController.SetLanguage ((SoccerLocalizationController.Language)StringEnum.Parse(typeof(SoccerLocalizationController.Language), langStr));
	}

	#region CREDITS

	void _OnPress(GameObject go, bool state) {
		// Only presses on the credits drag area matter: pressing down pauses the roll, and
		// releasing restarts it with no delay from where it stopped.
		if (go == _creditsDragView.gameObject) {
			if (state)
				_StopRollCredits ();
			else
				_BeginRollCredits (0f);
		}
	}

	private void _BeginRollCredits(float waitTime = 0f) {
		Timing.KillCoroutines (_rollCreditsTag);
		// Runs on the real-time update segment under the shared tag.
		Timing.RunCoroutine (_RollCredits(waitTime), Segment.RealtimeUpdate, _rollCreditsTag);
		_creditsDragScrollView.enabled = true;
	}

	private void _StopRollCredits() {
		Timing.KillCoroutines (_rollCreditsTag);
	}

	private IEnumerator<float> _RollCredits(float waitTime = 0f) {
		yield return Timing.WaitForSeconds (waitTime);

		while (_creditsScrollBar.value < 1f) {
			// Each frame adds delta time divided by the duration. With the default 30 s, a 0.02 s
			// frame adds about 0.00067, so the bar reaches 1 after about 30 s of rolling.
			_creditsScrollBar.value += Timing.DeltaTime / _creditsRollDuration;
			yield return 0f;
		}
	}

	private void _LoadCreditsData() {
		JsonSerializerSettings settings = new JsonSerializerSettings ();
		settings.TypeNameHandling = TypeNameHandling.Auto;

		string dataPath = Path.Combine (_dataLoadPath, _dataFileName);
		// Loads a TextAsset from Resources at the combined folder and file name; its JSON is a
		// list of title-and-contents entries.
		string dataText = Resources.Load<TextAsset> (dataPath).text;
		List<CreditsContent> credits = JsonConvert.DeserializeObject<List<CreditsContent>> (dataText, settings);

		_BuildCreditsContent (credits);
		_stringBuilder.AppendLines (3, string.Empty);
		_creditsLabel.text = _stringBuilder.ToString ();
	}

	private void _BuildCreditsContent(List<CreditsContent> credits) {
		_stringBuilder = new StringBuilder ();

		for (int i = 0; i < credits.Count; i++) {
			_AddContent (credits [i].title, credits [i].contents);
		}

		_creditsLabel.text = _stringBuilder.ToString ();
	}

	private void _AddContent(string title, params string[] contents) {
		// The title is wrapped in an NGUI colour tag built from the RGB hex of _defaultTitleColor
		// and closed by [-]. Each content line is wrapped in [sub], and a blank line ends the
		// section.
		_stringBuilder.AppendLine("[" + ColorUtility.ToHtmlStringRGB(_defaultTitleColor) + "]" +  title + "[-]");

		foreach (string content in contents) {
			_stringBuilder.AppendLine("[sub]" + content + "[/sub]");
		}
		_stringBuilder.AppendLine ();
	}

	/// <summary>
	/// Shape of each JSON entry in the credits data: one section title and its lines.
	/// </summary>
	public class CreditsContent {
		public string title;
		public string[] contents;
	}

	#endregion
}
