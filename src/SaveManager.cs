using System.Collections.Generic;
using RenlaBex;

/// <summary>
/// The saved game: the player, the owned items with their remaining durations, and the settings,
/// each under the StringValue of its DataKeys entry in the ES2 store. Setting a value saves it.
/// </summary>
public static class SaveManager
{
	public enum DataKeys
	{
		[StringValue("Player")]
		Player,
		[StringValue("CharacterCreated")]
		CharacterCreated,
		[StringValue("ItemDurations")]
		ItemDurations,
		[StringValue("MusicState")]
		MusicState,
		[StringValue("SfxState")]
		SfxState,
		[StringValue("Language")]
		Language,
		[StringValue("ReviewDone")]
		ReviewDone,
		[StringValue("StarterPackOffered")]
		StarterPackOffered,
		[StringValue("StarterPackExpiryTime")]
		StarterPackExpiryTime,
		[StringValue("Tutorial")]
		Tutorial,
	}

	/// <summary>
	/// What is kept of the player: its values and the ids of its equipment.
	/// </summary>
	private class PlayerSave
	{
		public string name, team;
		public int strength, speed, skill, money, footbucks, energy, mood, rating;
		public string hairId, facialHairId, bootsId, trainingKitId, agentId, trainerId;
		public Dictionary<string, int> records;
		public bool[] trophy;
	}

	private static Player _player;
	private static Dictionary<string, int> _itemDurations;

	private static string Key(DataKeys key)
	{
		return StringEnum.GetStringValue(key);
	}

	private static T Load<T>(DataKeys key, T defaultValue)
	{
		return ES2.Exists(Key(key)) ? ES2.Load<T>(Key(key)) : defaultValue;
	}

	public static bool HasDataKey(DataKeys key)
	{
		return ES2.Exists(Key(key));
	}

	/// <summary>
	/// The saved player, or a new one with the defaults when none is saved.
	/// </summary>
	public static Player Player
	{
		get
		{
			if (_player == null) {
				_player = HasDataKey(DataKeys.Player) ? _LoadPlayer() : new Player();
			}
			return _player;
		}
		set
		{
			_player = value;
			Save();
		}
	}

	public static bool isCharacterCreated
	{
		get { return Load(DataKeys.CharacterCreated, false); }
		set { ES2.Save(value, Key(DataKeys.CharacterCreated)); }
	}

	/// <summary>
	/// The career's pending tutorial steps; null until the tutorial has saved them.
	/// </summary>
	public static List<TutorialType> tutorialSteps
	{
		get { return Load<List<TutorialType>>(DataKeys.Tutorial, null); }
		set { ES2.Save(value, Key(DataKeys.Tutorial)); }
	}

	public static bool musicState
	{
		get { return Load(DataKeys.MusicState, true); }
		set { ES2.Save(value, Key(DataKeys.MusicState)); }
	}

	public static bool sfxState
	{
		get { return Load(DataKeys.SfxState, true); }
		set { ES2.Save(value, Key(DataKeys.SfxState)); }
	}

	public static Soccer.Localization.SoccerLocalizationController.Language LocalizationLanguage
	{
		get { return Load(DataKeys.Language, Soccer.Localization.SoccerLocalizationController.Language.English); }
		set { ES2.Save(value, Key(DataKeys.Language)); }
	}

	private static Dictionary<string, int> ItemDurations
	{
		get
		{
			if (_itemDurations == null) {
				_itemDurations = Load(DataKeys.ItemDurations, new Dictionary<string, int>());
			}
			return _itemDurations;
		}
	}

	public static void Save()
	{
		Player player = Player;
		Equipment equipment = player.Equipment;
		ES2.Save(new PlayerSave {
			name = player.PlayerName, team = player.CurrentTeamName,
			strength = player.BaseStrength, speed = player.BaseSpeed, skill = player.BaseSkill,
			money = player.Money, footbucks = player.Footbucks, energy = player.Energy, mood = player.Mood, rating = player.PlayerRating,
			hairId = equipment.hairId, facialHairId = equipment.facialHairId, bootsId = equipment.bootsId,
			trainingKitId = equipment.trainingKitId, agentId = equipment.agentId, trainerId = equipment.trainerId,
			records = player.records, trophy = player.trophy,
		}, Key(DataKeys.Player));
		ES2.Save(ItemDurations, Key(DataKeys.ItemDurations));
	}

	private static Player _LoadPlayer()
	{
		PlayerSave save = ES2.Load<PlayerSave>(Key(DataKeys.Player));
		Equipment equipment = new Equipment(save.hairId, save.facialHairId, save.bootsId, save.trainingKitId, save.agentId, save.trainerId);
		return new Player(save.strength, save.speed, save.skill, save.money, save.footbucks, save.energy, save.mood, save.name, save.rating, save.team,
			equipment, save.records, save.trophy);
	}

	/// <summary>
	/// Deletes the whole save, so the next read starts from the defaults.
	/// </summary>
	public static void ResetAll()
	{
		UnityEngine.PlayerPrefs.DeleteAll();
		UnityEngine.PlayerPrefs.Save();
		_player = null;
		_itemDurations = null;
	}

	private const string CloudFileName = "save.json";

	/// <summary>
	/// Saves, then puts a copy of the whole save in the cloud.
	/// </summary>
	public static void CloudSave(System.Action<bool> onDone)
	{
		Save();
		CloudStorage.Upload(CloudFileName, System.IO.File.ReadAllText(UnityEngine.PlayerPrefs.FilePath), onDone);
	}

	/// <summary>
	/// Replaces the save with the cloud's copy, if there is one, and reloads the player from it;
	/// the scene starts again, so that its views show the loaded player.
	/// </summary>
	public static void CloudLoad(System.Action<bool> onDone)
	{
		CloudStorage.Download(CloudFileName, data => {
			if (data != null) {
				System.IO.File.WriteAllText(UnityEngine.PlayerPrefs.FilePath, data);
				UnityEngine.PlayerPrefs.Reload();
				_player = null;
				_itemDurations = null;
				com.kleberswf.lib.core.Singleton<GameManager>.Instance.InitPlayer();
				UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
			}
			if (onDone != null) onDone(data != null);
		});
	}

	/// <summary>
	/// An item is owned while it has a duration; -1 means it never runs out.
	/// </summary>
	public static bool HasItem(string itemId)
	{
		return ItemDurations.ContainsKey(itemId);
	}

	public static int GetItemDuration(string itemId)
	{
		int duration;
		return ItemDurations.TryGetValue(itemId, out duration) ? duration : 0;
	}

	public static void SetItemDuration(string itemId, int duration)
	{
		ItemDurations[itemId] = duration;
		Save();
	}

	/// <summary>
	/// Takes one use off a timed item. At zero the item is no longer owned and OnItemDepleted is
	/// raised; items that never run out are left as they are.
	/// </summary>
	public static void ReduceItemDuration(string itemId)
	{
		int duration;
		if (!ItemDurations.TryGetValue(itemId, out duration) || duration <= 0) {
			return;
		}
		if (duration == 1) {
			ItemDurations.Remove(itemId);
			Save();
			GameEventsManager.DepleteItem(itemId);
			return;
		}
		SetItemDuration(itemId, duration - 1);
	}
}
