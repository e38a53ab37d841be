using SSBall;
using Soccer.binding.contexts;
using UnityEngine;

/// <summary>
/// The bottom tabs' marks: a finished mission to claim, and an official match ready to play.
/// </summary>
public class UIBottomTabs : MonoBehaviour
{
	private BottomTabsContext _context;

	void Awake()
	{
		_context = zentemex.binding.ContextUtils.GetContext<BottomTabsContext>(gameObject);
	}

	void OnEnable()
	{
		GameEventsManager.OnMatchReady += _OnMatchReady;
		MissionManager.OnMissionChangedEvent += _OnMissionChanged;
		_context.IsAnyMissionCompleted = MissionManager.Instance.IsThereAnyMissionCompleted();
	}

	void OnDisable()
	{
		GameEventsManager.OnMatchReady -= _OnMatchReady;
		MissionManager.OnMissionChangedEvent -= _OnMissionChanged;
	}

	private void _OnMatchReady(bool isReady)
	{
		_context.IsOfficialMatchReady = isReady;
	}

	private void _OnMissionChanged(MissionSlot slot, MissionModel model)
	{
		_context.IsAnyMissionCompleted = MissionManager.Instance.IsThereAnyMissionCompleted();
	}
}
