using System.Collections.Generic;
using MovementEffects;
using Soccer;
using Soccer.binding.contexts;
using SSBall;
using UnityEngine;

/// <summary>
/// The leisure activities on offer, one for each LeisureType, each on the child object of its
/// name. The chosen one costs energy and money and raises the mood; the menu steps aside while it
/// lasts.
/// </summary>
public class LeisureController : MonoBehaviour
{
	public enum LeisureType
	{
		Beach,
		Game,
		Dinner,
	}

	private static readonly Dictionary<LeisureType, string> _activityIds = new Dictionary<LeisureType, string>() {
		{ LeisureType.Beach, "LEI_BEACH" },
		{ LeisureType.Game, "LEI_GAME" },
		{ LeisureType.Dinner, "LEI_DINNER" },
	};

	[SerializeField]
	private float _leisureDuration = 3f;
	[SerializeField]
	private Soccer.ui.generic.UIWindow _window;

	private LeisureViewModelContext _context;
	private readonly Dictionary<LeisureItemContext, LeisureType> _items = new Dictionary<LeisureItemContext, LeisureType>();

	void Awake()
	{
		_context = zentemex.binding.ContextUtils.GetContext<LeisureViewModelContext>(gameObject);
		foreach (LeisureType type in _activityIds.Keys) {
			LeisureItemContext item = zentemex.binding.ContextUtils.GetContext<LeisureItemContext>(transform.Find(type.ToString()).gameObject);
			Activity activity = ActivityDataManager.Instance.GetActivity(_activityIds[type]);
			item.Id = activity.id;
			item.CostEnergy = activity.energyCost;
			item.CostMoney = activity.baseMoney;
			item.IsEnabled = true;
			item.onItemSelected += _OnItemSelected;
			_items.Add(item, type);
		}
	}

	void OnEnable()
	{
		_context.onHideWindow += _OnHideWindow;
	}

	void OnDisable()
	{
		_context.onHideWindow -= _OnHideWindow;
	}

	private void _OnHideWindow()
	{
		_window.Hide();
	}

	private void _OnItemSelected(LeisureItemContext item)
	{
		foreach (LeisureItemContext other in _items.Keys) {
			other.IsSelected = other == item;
		}
		_context.SelectedItemContext = item;
		_context.CanLeisure = _CanPay(item);
	}

	private static bool _CanPay(LeisureItemContext item)
	{
		Player player = GameManager.Instance.player;
		return player.Energy >= item.CostEnergy && player.Money >= item.CostMoney;
	}

	/// <summary>
	/// The start button: the chosen activity, if the player can still pay for it, is paid for and
	/// takes its time.
	/// </summary>
	public void StartLeisure()
	{
		LeisureItemContext item = _context.SelectedItemContext;
		if (item == null) {
			return;
		}
		_context.CanLeisure = _CanPay(item);
		if (!_context.CanLeisure) {
			return;
		}
		Player player = GameManager.Instance.player;
		player.UpdateEnergy(-item.CostEnergy);
		player.UpdateMoney(-item.CostMoney);
		player.UpdateMood(ActivityDataManager.Instance.GetActivity(item.Id).mood);
		GameValues.currentLeisureId = item.Id;
		MissionManager.Instance.TriggerMission(MissionData.ObjectiveType.actv_lei);
		SaveManager.Save();
		_window.Hide();
		GameEventsManager.LeisureStart(_items[item]);
		// The window is hidden, so the wait runs outside it.
		Timing.RunCoroutine(_EndLeisure());
	}

	private IEnumerator<float> _EndLeisure()
	{
		yield return Timing.WaitForSeconds(_leisureDuration);
		GameValues.currentLeisureId = string.Empty;
		GameEventsManager.LeisureEnd();
	}
}
