using RenlaBex;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Soccer
{
	/// <summary>
	/// Loads the game's scenes by their enum; each StringValue is the scene's name. The object of
	/// the first scene holds it for every scene after.
	/// </summary>
	public class SceneController : MonoBehaviour
	{
		public enum SceneEnums
		{
			[StringValue("Splash")]
			Splash,
			[StringValue("Login")]
			Login,
			[StringValue("CharacterCreation")]
			CharacterCreation,
			[StringValue("MainMenu")]
			MainMenu,
			[StringValue("Match")]
			Match,
		}

		public static SceneController instance { get; private set; }

		void Awake()
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
		}

		/// <summary>
		/// Before a match starts, its mode follows the tutorial's top step (Normal when no tutorial
		/// match is pending).
		/// </summary>
		public void LoadScene(SceneEnums scene)
		{
			if (scene == SceneEnums.Match) {
				GameValues.matchMode = TutorialManager.Instance ? TutorialManager.Instance.SetupMatch() : MatchMode.Normal;
			}
			SceneManager.LoadScene(StringEnum.GetStringValue(scene));
		}
	}
}
