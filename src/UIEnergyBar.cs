/*
 * Keeps an energy label current. A tagged coroutine waits for the game manager to finish
 * initialising, caches the player, then refreshes the label once per second until the component is
 * destroyed. Regaining application focus triggers an extra immediate refresh.
 */
using System;
using System.Collections.Generic;
using MovementEffects;
using UnityEngine;

public class UIEnergyBar : MonoBehaviour {

	[SerializeField]
	private UILabel _labelTimer;

	private Player _player;

	void Start() {
		// OnDestroy stops this loop by the same tag.
		Timing.RunCoroutine (_UpdateTimerText (), "ENERGY_BAR_TIMER");
	}

	void OnDestroy() {
		Timing.KillCoroutines ("ENERGY_BAR_TIMER");
	}

	private IEnumerator<float> _UpdateTimerText () {
		while (GameManager.Instance == null || !GameManager.Instance.IsInit)
			yield return 0f;

		_player = GameManager.Instance.player;

		while (true) {
			_RefreshLabel();
			yield return Timing.WaitForSeconds (1f);
		}
	}

	void OnApplicationFocus(bool hasFocus) {
		if (hasFocus) {
			_RefreshLabel ();
		}
	}

	/// <summary>
	/// Shows the energy count at full energy, and the time to the next point while it regenerates.
	/// </summary>
	private void _RefreshLabel() {
		if (_player == null) return;
		_labelTimer.text = _player.Energy + "/" + Player.MaxEnergy;

		if (_player.Energy < Player.MaxEnergy) {
			TimeSpan remainingTime = EnergyRegenManager.instance.GetRemainingTime ();
			// Below full energy the countdown replaces the count text set above. For example, with
			// 4 of 5 energy the label shows the minutes and seconds left, not 4/5.
			_labelTimer.text = StringUtils.GetTimeFormattedString (remainingTime.Minutes, remainingTime.Seconds);
		}
	}
}
