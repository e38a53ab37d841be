/*
 * Calls GameEventsManager.TrainingOpen each time this window finishes showing, subscribed only
 * while the window is enabled.
 */
using UnityEngine;
using Soccer.ui.generic;

public class UITrainingSelectionWindow : UIWindow {
	private void OnEnable () {
        onShowComplete += _OnShowComplete;
	}

    private void OnDisable () {
        onShowComplete -= _OnShowComplete;
    }

    private void _OnShowComplete(UIWindow window) {
        GameEventsManager.TrainingOpen();
    }
}
