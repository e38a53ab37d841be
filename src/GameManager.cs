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
		Init();
	}

	void OnDestroy()
	{
		GameEventsManager.OnItemDepleted -= _OnItemDepleted;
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
}
