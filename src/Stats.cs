using System.Collections.Generic;

/// <summary>
/// A value made of a base and the modifiers added to it: flat amounts are summed onto the base,
/// then the summed percentages scale the result. For example base 20 with +5 flat and +10% gives
/// 27.5.
/// </summary>
public abstract class Stats {

	public enum StatsType {
		Strength,
		Speed,
		Skill,
		Money_Match_Bonus,
		Money_Goal_Bonus,
		Money_Assist_Bonus,
		Training_Stats_Bonus,
		Training_Energy_Discount,
		Training_Mood_Discount,
	}

	public int baseValue;
	public StatsType statsType;

	private readonly List<StatsModifier> _modifiers = new List<StatsModifier>();

	public void AddModifier(int value, StatsModifier.ModifierType modifierType)
	{
		_modifiers.Add(new StatsModifier(value, modifierType));
	}

	public void ClearModifiers()
	{
		_modifiers.Clear();
	}

	public float GetModifiedValue()
	{
		float flat = 0;
		float percentage = 0;
		foreach (StatsModifier modifier in _modifiers) {
			if (modifier.modifierType == StatsModifier.ModifierType.FlatAdd) {
				flat += modifier.value;
			} else {
				percentage += modifier.value;
			}
		}
		return (baseValue + flat) * (1 + percentage / 100f);
	}

	public float GetBonusValue()
	{
		return GetModifiedValue() - baseValue;
	}
}
