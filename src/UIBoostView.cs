using com.kleberswf.lib.core;
using Soccer.binding.contexts;
using UnityEngine;

/// <summary>
/// Shows the boosters in effect (boots, trainer and agent, each with its uses left) and offers the
/// ads boost and the starter pack while they can be had.
/// </summary>
public class UIBoostView : MonoBehaviour
{
	[SerializeField]
	private GameObject _bootsIcon;
	[SerializeField]
	private GameObject _trainerIcon;
	[SerializeField]
	private GameObject _agentIcon;

	private BoostViewContext _context;

	void Awake()
	{
		_context = zentemex.binding.ContextUtils.GetContext<BoostViewContext>(gameObject);
	}

	void OnEnable()
	{
		GameEventsManager.OnItemEquipped += _OnItemChanged;
		GameEventsManager.OnFinishWatchAds += _OnFinishWatchAds;
		Refresh();
	}

	void OnDisable()
	{
		GameEventsManager.OnItemEquipped -= _OnItemChanged;
		GameEventsManager.OnFinishWatchAds -= _OnFinishWatchAds;
	}

	private void _OnItemChanged(Item item)
	{
		Refresh();
	}

	private void _OnFinishWatchAds(AdsPlace place)
	{
		Refresh();
	}

	public void Refresh()
	{
		Player player = GameManager.Instance.player;
		_context.IsBootsAvailable = _ShowBooster(player, Item.Category.Boots, _bootsIcon);
		_context.IsTrainerAvailable = _ShowBooster(player, Item.Category.Trainer, _trainerIcon);
		_context.IsAgentAvailable = _ShowBooster(player, Item.Category.Agent, _agentIcon);
		_context.AdsBoostInEffect = Singleton<TimeManager>.Instance.AdsBoostInEffect;
		_context.AdsIsAvailable = !_context.AdsBoostInEffect;
		_context.StarterPackIsAvailable = !IapController.IsStarterPackPurchased();
	}

	/// <summary>
	/// Fills the category's icon from its equipped booster; false when none is equipped. The
	/// item is found by its id, since an empty slot's lookup would equip the others again.
	/// </summary>
	private static bool _ShowBooster(Player player, Item.Category category, GameObject icon)
	{
		Equipment equipment = player.Equipment;
		string id = category == Item.Category.Boots ? equipment.bootsId : category == Item.Category.Trainer ? equipment.trainerId : equipment.agentId;
		Booster booster = string.IsNullOrEmpty(id) ? null : ItemDataManager.Instance.GetItem(id) as Booster;
		icon.SetActive(booster != null);
		if (booster == null) {
			return false;
		}
		BoostIconContext iconContext = zentemex.binding.ContextUtils.GetContext<BoostIconContext>(icon);
		iconContext.IconName = booster.imageName;
		iconContext.MaxDuration = booster.duration;
		iconContext.CurrentDuration = SaveManager.GetItemDuration(id);
		return true;
	}

	/// <summary>
	/// The ads boost button.
	/// </summary>
	public void ShowAdsNotification()
	{
		_context.ShowAdsNotification();
	}

	/// <summary>
	/// The starter pack button.
	/// </summary>
	public void ShowStarterPackNotification()
	{
		_context.ShowStarterPackNotification();
	}
}
