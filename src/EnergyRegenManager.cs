using System;
using com.kleberswf.lib.core;
using UnityEngine;

/// <summary>
/// Gives the player one energy point every regenInterval seconds of play while energy is below
/// its maximum.
/// </summary>
public class EnergyRegenManager : Singleton<EnergyRegenManager>
{
	public static EnergyRegenManager instance
	{
		get { return Instance; }
	}

	public float regenInterval = 180f;

	private float _elapsed;

	void Update()
	{
		Player player = GameManager.Instance.player;
		if (player == null || player.Energy >= Player.MaxEnergy) {
			_elapsed = 0f;
			return;
		}
		_elapsed += Time.deltaTime;
		if (_elapsed >= regenInterval) {
			_elapsed -= regenInterval;
			player.UpdateEnergy(1);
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
