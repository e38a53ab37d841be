/*
 * Percentage stat: the modified value is read as a percent and applied to other numbers, and
 * ToString shows it with percent signs.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
public class ScalerStats : Stats {

    public ScalerStats()
    {
    }

    public ScalerStats(StatsType statsType)
    {
        // A base of 100 makes GetScaledValueOf treat the modified value as a percentage.
        baseValue = 100;
        this.statsType = statsType;
    }
    
    public ScalerStats(int baseValue, StatsType statsType)
    {
        this.baseValue = baseValue;
        this.statsType = statsType;
    }

    public int GetScaledValueOf(int value)
    {
        // A modified value of 120 and a value of 50 give 120 / 100 * 50 = 60, rounded to an int.
        return Mathf.RoundToInt(GetModifiedValue()/100f*value);
    }

    public override string ToString()
    {
        string symbol = (GetBonusValue() < 0) ? string.Empty : "+";

        return
            string.Format(
                "{0} : <color=cyan>{1}%</color> (<color=white>{2}%</color>{3}<color=yellow>{4}%</color>)",
                statsType, GetModifiedValue(), baseValue, symbol, GetBonusValue());
    }
}
