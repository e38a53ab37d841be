using UnityEngine;
using kia.binding;
using Soccer.binding.contexts;

/// <summary>
/// Shows the season-change window for Start and End only; Middle is ignored.
/// </summary>
public class TournamentEventViewModel : MonoBehaviour {
	
	MainMenuNotificationController _notificationController;

	void OnEnable () {
		EventManager.Instance.AddListener<SeasonPhaseChangedEvent> (_OnSeasonPhaseChanged);
	}

	void OnDisable () {
		
	}

	void _OnSeasonPhaseChanged(GameEvent evt)
	{
		// Expects the event data to be the SeasonPhase itself, not a wrapper.
		SeasonPhase phase = (SeasonPhase) evt.GetData();
		switch (phase) {
		case SeasonPhase.Start:
			_notificationController.ShowSeasonChange (phase);
			break;
		case SeasonPhase.Middle:
			break;
		case SeasonPhase.End:
			_notificationController.ShowSeasonChange (phase);
			break;
		}
	}
}
