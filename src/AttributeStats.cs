/*
 * Formats one player attribute for display: the modified value in cyan, then the base in white and
 * the signed bonus in yellow.
 */
using UnityEngine;

public class AttributeStats : Stats {

    public AttributeStats()
    {
    }

    public AttributeStats(int baseValue, StatsType statsType)
    {
        this.baseValue = baseValue;
        this.statsType = statsType;
    }

    public override string ToString()
    {
        // A negative bonus already prints its own minus sign, so the plus sign is added only when
        // the bonus is zero or positive.
        string symbol = (GetBonusValue() < 0) ? string.Empty : "+";

        return
            string.Format(
                "{0} : <color=cyan>{1}</color> (<color=white>{2}</color>{3}<color=yellow>{4}</color>)",
                statsType, GetModifiedValue(), baseValue, symbol, GetBonusValue());
    }
}
