using System.Collections.Generic;
using SSBall;
using UnityEngine;

/// <summary>
/// The mini-games' settings for a match chance, and the instructions shown before each, by the
/// stat it tests (PlayerStateControl order).
/// </summary>
public static class MinigameData
{
	public static readonly string[] QTEText = {
		"Tap as fast as you can to fill the bar!",
		"Tap the numbers in order!",
		"Tap the ring when it fits the target!",
	};

	public static readonly string[] QTEIndonText = {
		"Ketuk secepat mungkin untuk mengisi bar!",
		"Ketuk angka secara berurutan!",
		"Ketuk lingkaran saat pas dengan target!",
	};

	/// <summary>
	/// Numbers to tap in order within the time; the set picks 4, 6 or 9 numbers.
	/// </summary>
	public static StateSequenceTap.Data GetStateSequenceTapData(float timeOut, int targetSetId)
	{
		return new StateSequenceTap.Data(1, timeOut, targetSetId);
	}

	/// <summary>
	/// Each fast tap adds tapStrength to a bar of 10 that drains by decrease every frame.
	/// </summary>
	public static StateRapidTap.Data GetStateRapidTapData(float tapStrength, float decrease)
	{
		return new StateRapidTap.Data(0.2f, tapStrength, decrease, 10f, 10f);
	}

	/// <summary>
	/// Rings that shrink from full size to nothing, one after another, each to be tapped as it fits
	/// its target.
	/// </summary>
	public static StateShrinkingTap.Data GetStateShrinkingTapData(ShrinkingDifficultySetting setting, int count)
	{
		List<StateShrinkingTap.PlayData> rings = new List<StateShrinkingTap.PlayData>();
		for (int i = 0; i < count; i++) {
			rings.Add(new StateShrinkingTap.PlayData(setting.ShrinkDuration, Vector3.one, Vector3.zero, new Vector3(-100 + 100 * i, 0, 0), setting.ShrinkDelay * i));
		}
		return new StateShrinkingTap.Data(1, count * (setting.ShrinkDuration + setting.ShrinkDelay) + 2f, rings);
	}
}
