using System;
using com.kleberswf.lib.core;
using UnityEngine;

/// <summary>
/// Gives the player one energy point every regenInterval seconds of real time while energy is
/// below its maximum, also while the game is closed or in the background: the start of the current
/// interval is saved when the game quits or pauses, and the time since then counts when it comes
/// back, as the missions' cooldowns do.
/// </summary>
public class EnergyRegenManager : Singleton<EnergyRegenManager>
{
	public static EnergyRegenManager instance
	{
		get { return Instance; }
	}

	public float regenInterval = 180f;

	private const string timePersistenceKey = "EnergyRegenTime";

	private float _elapsed;

	void Awake()
	{
		_AddTimeAway();
	}

	void Update()
	{
		Player player = GameManager.Instance.player;
		if (player == null || player.Energy >= Player.MaxEnergy) {
			_elapsed = 0f;
			return;
		}
		_elapsed += Time.deltaTime;
		while (_elapsed >= regenInterval && player.Energy < Player.MaxEnergy) {
			_elapsed -= regenInterval;
			player.UpdateEnergy(1);
		}
	}

	void OnApplicationQuit()
	{
		PlayerPrefs.SetString(timePersistenceKey, DateTime.Now.AddSeconds(-_elapsed).ToString());
	}

	void OnApplicationPause(bool paused)
	{
		if (paused) {
			OnApplicationQuit();
		} else {
			_AddTimeAway();
		}
	}

	/// <summary>
	/// The time since the saved start of the interval, that is the time away and what had passed
	/// of the interval before.
	/// </summary>
	private void _AddTimeAway()
	{
		if (PlayerPrefs.HasKey(timePersistenceKey)) {
			_elapsed = (float)(DateTime.Now - SSBall.Utility.ToDateTime(PlayerPrefs.GetString(timePersistenceKey))).TotalSeconds;
		}
	}

	/// <summary>
	/// The time until the next point; zero at full energy.
	/// </summary>
	public TimeSpan GetRemainingTime()
	{
		Player player = GameManager.Instance.player;
		if (player == null || player.Energy >= Player.MaxEnergy) {
			return TimeSpan.Zero;
		}
		return TimeSpan.FromSeconds(Mathf.CeilToInt(regenInterval - _elapsed));
	}
}
