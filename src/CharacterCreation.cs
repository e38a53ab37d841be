/*
 * Creates a new player after a name is submitted. It fills every stat with the inspector defaults
 * and stores the player in SaveManager. It then marks the character as created, starts the player
 * in GameManager and equips the default items. Finally it loads the match scene when a starting
 * tutorial is pending, and the main menu otherwise.
 */
using UnityEngine;
using Soccer;

public class CharacterCreation : MonoBehaviour {
	[SerializeField]
	private UIInput _uiInputName;
	[SerializeField]
	private int _defaultFootbucks;
	[Header("Default Values")]
	[SerializeField]
	private string _defaultTeamName = "Coral Bay FC";
	[SerializeField]
	private int _defaultRating = 8;
	[SerializeField]
	private int _defaultStrength = 25;
	[SerializeField]
	private int _defaultSpeed = 15;
	[SerializeField]
	private int _defaultSkill = 20;
	[SerializeField]
	private int _defaultMoney = 5000;
	
	public void OnNameSubmit(){
		Player player = new Player ();
		// The typed name is stored in upper case, so "ana" becomes "ANA".
		player.PlayerName = _uiInputName.value.ToUpper();
		player.CurrentTeamName = _defaultTeamName;
		player.PlayerRating = _defaultRating;
		player.BaseStrength = _defaultStrength;
		player.BaseSpeed = _defaultSpeed;
		player.BaseSkill = _defaultSkill;
		player.Money = _defaultMoney;
		player.Footbucks = _defaultFootbucks;
		// A new player starts with full energy and mood.
		player.Energy = Player.MaxEnergy;
		player.Mood = Player.MaxMood;

		SaveManager.Player = player;
		SaveManager.isCharacterCreated = true;

		com.kleberswf.lib.core.Singleton<GameManager>.Instance.InitPlayer();
		// The default items are equipped and owned.
		player.SetDefaultAllEquipments();

		SceneController.SceneEnums nextScene = SceneController.SceneEnums.MainMenu;

		// The scene is only switched to Match when a tutorial manager exists, it still has
		// tutorials left, and the one on top is INITIAL or WIN_MATCH.
		if (TutorialManager.Instance && TutorialManager.Instance.IsTutorialExist ()) {
			TutorialEvent tutorialEvent = TutorialManager.Instance.PeekTopTutorial ();
			if (tutorialEvent.TutorialID == TutorialType.INITIAL || tutorialEvent.TutorialID == TutorialType.WIN_MATCH) {
				nextScene = SceneController.SceneEnums.Match;
			}
		}

		SceneController.instance.LoadScene (nextScene);
	}

	/// <summary>
	/// Returns the text with its first letter and each letter after a space in upper case, so
	/// "coral bay fc" becomes "Coral Bay FC". Letters after other characters, such as "-", are left
	/// as they are.
	/// </summary>
	private string UppercaseWords(string value)
	{
		char[] array = value.ToCharArray();
		// Handle the first letter in the string.
		if (array.Length >= 1)
		{
			if (char.IsLower(array[0]))
			{
				array[0] = char.ToUpper(array[0]);
			}
		}
		// Scan through the letters, checking for spaces.
		// ... Uppercase the lowercase letters following spaces.
		for (int i = 1; i < array.Length; i++)
		{
			if (array[i - 1] == ' ')
			{
				if (char.IsLower(array[i]))
				{
					array[i] = char.ToUpper(array[i]);
				}
			}
		}
		return new string(array);
	}
}
