using RenlaBex;
using UnityEngine.SceneManagement;

namespace Soccer
{
	/// <summary>
	/// Loads the game's scenes by their enum; each StringValue is the scene's name.
	/// </summary>
	public class SceneController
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

		public static readonly SceneController instance = new SceneController();

		public void LoadScene(SceneEnums scene)
		{
			SceneManager.LoadScene(StringEnum.GetStringValue(scene));
		}
	}
}
