using com.kleberswf.lib.core;
using SSBall;

/// <summary>
/// Holds the career player for every scene. Init loads the item and activity data, the saved
/// player, the football world and the missions.
/// </summary>
public class GameManager : Singleton<GameManager>
{
	public Player player { get; private set; }
	public bool IsInit { get; private set; }

	void Awake()
	{
		GameEventsManager.OnItemDepleted += _OnItemDepleted;
		GameEventsManager.OnItemObtained += _OnItemObtained;
		GameEventsManager.OnPlayMatch += _OnPlayMatch;
		MatchEventsManager.OnExitMatch += _OnExitMatch;
		TournamentController.OnTeamProgressionEvent += _OnTeamProgression;
		Init();
	}

	void OnDestroy()
	{
		GameEventsManager.OnItemDepleted -= _OnItemDepleted;
		GameEventsManager.OnItemObtained -= _OnItemObtained;
		GameEventsManager.OnPlayMatch -= _OnPlayMatch;
		MatchEventsManager.OnExitMatch -= _OnExitMatch;
		TournamentController.OnTeamProgressionEvent -= _OnTeamProgression;
	}

	/// <summary>
	/// The player is saved when the game closes or goes to the background, as the missions are.
	/// </summary>
	void OnApplicationQuit()
	{
		SaveManager.Save();
	}

	void OnApplicationPause()
	{
		SaveManager.Save();
	}

	public void Init()
	{
		if (!ItemDataManager.Instance.IsLoaded) {
			ItemDataManager.Instance.Load();
		}
		if (!ActivityDataManager.Instance.IsLoaded) {
			ActivityDataManager.Instance.Load();
		}
		InitPlayer();
		TournamentController.Init();
		// Asking for the mission manager builds it and loads the missions.
		MissionManager.Instance.Load();
		// The energy regenerates from here on.
		_ = EnergyRegenManager.instance;
		// The back button is answered from here on, before any window shows.
		_ = UIManager.Instance;
		IsInit = true;
	}

	/// <summary>
	/// Takes the saved player and applies its equipped boosters to its stats.
	/// </summary>
	public void InitPlayer()
	{
		player = SaveManager.Player;
		player.StatsBoosts.InitStatsModifiers();
	}

	/// <summary>
	/// A booster that runs out leaves its slot to the category's default item, and the stats lose
	/// its bonus.
	/// </summary>
	private void _OnItemDepleted(string itemId)
	{
		Item item = ItemDataManager.Instance.GetItem(itemId);
		Item.Category category = item.GetCategory();
		if (player != null && player.Equipment.IsEquipped(category, itemId)) {
			player.SetDefaultEquipment(category);
			player.StatsBoosts.InitStatsModifiers();
			SaveManager.Save();
		}
	}

	/// <summary>
	/// Equips the item in its category; a booster's bonus goes to the stats first, so that the
	/// views that the equipping refreshes show it (as Player.SetDefaultEquipment does).
	/// </summary>
	public void Equip(Item item)
	{
		Booster booster = item as Booster;
		if (booster != null) {
			player.StatsBoosts.ChangeBooster(booster);
		}
		player.Equipment.SetItem(item.GetCategory(), item);
		SaveManager.Save();
	}

	/// <summary>
	/// A bought item is owned, a booster for its duration and anything else for good, and is
	/// equipped. An item already owned is only equipped and keeps its remaining uses.
	/// </summary>
	private void _OnItemObtained(Item item)
	{
		Booster booster = item as Booster;
		if (!SaveManager.HasItem(item.id)) {
			SaveManager.SetItemDuration(item.id, booster != null ? (int)booster.duration : -1);
		}
		Equip(item);
	}

	/// <summary>
	/// An official match is the team's next fixture; an exhibition is drawn against a team of the
	/// player's league.
	/// </summary>
	private void _OnPlayMatch(bool isOfficial)
	{
		if (!isOfficial) {
			TournamentController.GetExhibitionMatch(player.CurrentTeamName);
		} else if (TournamentModel.CurrentMatch == null || TournamentModel.CurrentMatch.isMatchPlayed || TournamentController.isExhibitionMatch(TournamentModel.CurrentMatch)) {
			TournamentController.GetPreMatchData(player.CurrentTeamName);
		}
	}

	/// <summary>
	/// One use of each equipped booster of the type: match boosters after a match, training
	/// boosters after a training.
	/// </summary>
	public void UseBoosters(Item.BoosterType boosterType)
	{
		foreach (Item.Category category in new[] { Item.Category.Boots, Item.Category.Trainer, Item.Category.Agent }) {
			Booster booster = player.Equipment.GetItem(category) as Booster;
			if (booster != null && booster.boosterType == boosterType) {
				player.Equipment.ReduceBoosterDuration(category);
			}
		}
	}

	private void _OnExitMatch()
	{
		UseBoosters(Item.BoosterType.Match);
	}

	/// <summary>
	/// The team's standing in a tournament is kept; a tournament won gives the player its trophy,
	/// whose slot is the tournament's LeagueName number.
	/// </summary>
	private void _OnTeamProgression(TournamentParticipantStatus status, Soccer.Tournament.Tournament tournament)
	{
		Soccer.GameValues.tournamentParticipantStatus = status;
		if (status == TournamentParticipantStatus.Winning) {
			player.UpdateTrophy((int)RenlaBex.StringEnum.Parse(typeof(LeagueName), tournament.TournamentName), true);
			SaveManager.Save();
		}
	}
}
