/*
 * Runs the splash screen. It keeps the display awake, applies any saved language, and on Init
 * picks the first-run flow or a 1.5 second wait before the fade-out. On first run the logo fade
 * starts after one second. NextPrompt then either opens the language panel or starts the fade, and
 * ConfirmLanguage closes the panel and starts the fade. Language toggles switch the language at
 * once, and ChangeScene loads the Login scene.
 */
using kia.extensions;
using Soccer.Localization;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using RenlaBex;
using MovementEffects;
using UnityEngine;

public class SplashController : MonoBehaviour {
	
	[SerializeField]
	private TweenAlpha _tweenFadeOut;
	
	[SerializeField]
	[Space]
	private TweenAlpha _tweenLogoFadeOut;

	[SerializeField]
	private GameObject permissionWindowGameObject;
	
	[AdvancedInspector.Group("Localization")]
	[SerializeField]
	private UIPanel _localizationPanel;
	
	[AdvancedInspector.Group("Localization")]
	[SerializeField]
	private bool _enableLocalization;
	
	private UIToggle[] _togglesLanguage;
	
	void Awake()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// Kept off until UpdateSplashScreen enables it after the delay.
		_tweenFadeOut.enabled = false;

		// Gathered in Awake, which runs before OnEnable, so the array exists when the toggle
		// handlers are added.
		_togglesLanguage = _localizationPanel.gameObject.GetComponentsInChildrenOnly<UIToggle>();
	}

	void OnEnable() {
		foreach(UIToggle toggle in _togglesLanguage) {
			EventDelegate.Add(toggle.onChange, _OnLanguageToggle);
		}
	}

	void OnDisable() {
		foreach(UIToggle toggle in _togglesLanguage) {
			EventDelegate.Remove(toggle.onChange, _OnLanguageToggle);
		}
	}

	void Start()
	{
		// The saved language is applied only when localization is enabled and a language key was
		// stored.
		if(SoccerLocalizationController.instance.isLocalizationEnabled && SaveManager.HasDataKey(SaveManager.DataKeys.Language)) {
			SoccerLocalizationController.SetLanguage(SaveManager.LocalizationLanguage);
		}
	}

	public void Init() {
		permissionWindowGameObject.SetActive(false);
		// Only the key's presence is checked; its stored value is never read.
		if(!PlayerPrefs.HasKey("FirstRunFlag")) {
			Timing.RunCoroutine(FirstRunPrompt());
		}
		else {
			Timing.RunCoroutine(UpdateSplashScreen());
		}
	}

	private IEnumerator<float> UpdateSplashScreen() {
		yield return Timing.WaitForSeconds(1.5f);
		_tweenFadeOut.enabled = true;
		yield break;
	}

	private IEnumerator<float> FirstRunPrompt() {
		yield return Timing.WaitForSeconds(1f);
		// With localization on, the flag is written only in ConfirmLanguage, so leaving before
		// confirming shows the first-run flow again on the next launch.
		if(!_enableLocalization) {
			PlayerPrefs.SetInt("FirstRunFlag", 1);
			PlayerPrefs.Save();
		}
		_tweenLogoFadeOut.enabled = true;
		yield break;
	}
	
	private void _OnLanguageToggle() {
		UIToggle toggle = UIToggle.current;
		// onChange also fires for toggles that turn off, so only the toggle that turned on selects
		// a language.
		if(!toggle.value) {
			return;
		}
		LanguageIdentifier languageIdentifier = toggle.GetComponent<LanguageIdentifier>();
		// Toggles without a LanguageIdentifier are ignored.
		if(languageIdentifier == null) {
			return;
		}
		SelectLanguage(languageIdentifier.language);
	}
	
	public void SelectLanguage(SoccerLocalizationController.Language language)
	{
		SoccerLocalizationController.SetLanguage(language);
	}

	public void NextPrompt()
	{
		NGUITools.SetActive(permissionWindowGameObject, false);
		if(_enableLocalization) {
			ShowLocalizationWindow();
		}
		else {
			Timing.RunCoroutine(UpdateSplashScreen());
		}
	}
	
	public void ShowLocalizationWindow() {
		NGUITools.SetActive(_localizationPanel.gameObject, true);
	}
	
	public void ConfirmLanguage() {
		NGUITools.SetActive(_localizationPanel.gameObject, false);
		if(_enableLocalization) {
			PlayerPrefs.SetInt("FirstRunFlag", 1);
			PlayerPrefs.Save();
		}
		Timing.RunCoroutine(UpdateSplashScreen());
	}

	public void ShowFirstRunPrompt() {
		permissionWindowGameObject.SetActive(true);
	}

	public void ChangeScene() {
		SceneManager.LoadScene(RenlaBex.StringEnum.GetStringValue(Soccer.SceneController.SceneEnums.Login));
	}
}
