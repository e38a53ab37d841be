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

		public void LoadScene(SceneEnums scene)
		{
			SceneManager.LoadScene(StringEnum.GetStringValue(scene));
		}
	}
}
