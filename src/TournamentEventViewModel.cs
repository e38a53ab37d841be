/*
 * Forwards season-phase changes to the main-menu notification controller, showing the season popup
 * for Start and End and ignoring Middle.
 */
using UnityEngine;
using kia.binding;
using Soccer.binding.contexts;

public class TournamentEventViewModel : MonoBehaviour {
	
	MainMenuNotificationController _notificationController;

	void OnEnable () {
		// The controller is looked up again on each enable and is used without a null check.
		_notificationController = FindObjectOfType<MainMenuNotificationController> ();
		EventManager.Instance.AddListener<SeasonPhaseChangedEvent> (_OnSeasonPhaseChanged);
	}

	void OnDisable () {
		EventManager.Instance.RemoveListener<SeasonPhaseChangedEvent> (_OnSeasonPhaseChanged);
	}

	void _OnSeasonPhaseChanged(GameEvent evt)
	{
		SeasonPhase phase = ((SeasonPhaseChangedData) evt.GetData()).phase;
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
