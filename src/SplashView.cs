using UnityEngine;
using Soccer;

public class SplashView : MonoBehaviour {

	private bool isEnabled = false;
	
	public void SetEnable (bool isEnabled) {
		this.isEnabled = isEnabled;
	}

	/// <summary>
	/// Clicks are ignored until SetEnable(true) is called.
	/// </summary>
	public void OnClick () {
		if (!isEnabled) {
			return;
		}

		GameValues.mainMenuBGMId = 0;

		SceneController.SceneEnums loadedSceneEnum = SceneController.SceneEnums.MainMenu;

		// Defaults to the main menu. INITIAL goes to the match if a character exists, or to
		// character creation if not; WIN_MATCH goes to the match.
		if (TutorialManager.Instance != null && TutorialManager.Instance.IsTutorialExist()) {
			TutorialEvent tutorial = TutorialManager.Instance.PeekTopTutorial();
			if (tutorial.TutorialID == TutorialType.INITIAL) {
				if (SaveManager.isCharacterCreated) {
					loadedSceneEnum = SceneController.SceneEnums.Match;
				} else {
					loadedSceneEnum = SceneController.SceneEnums.CharacterCreation;
				}
			}
			//	Quick hack for WIN MATCH
			else if (tutorial.TutorialID == TutorialType.WIN_MATCH) {
				loadedSceneEnum = SceneController.SceneEnums.Match;
			}
		}
		SceneController.instance.LoadScene(loadedSceneEnum);
	}
}
