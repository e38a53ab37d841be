/*
 * Computes the player's boosted values: three attribute stats seeded from the player's base values
 * and six percentage scalers that start at 100. The boosters equipped in the Boots, Trainer and
 * Agent slots are collected, and UpdateModifiers clears every modifier before reapplying each
 * booster's effects. InitStatsModifiers has to run first, because the lookups and ChangeBooster
 * depend on the dictionaries it builds.
 */
using System.Collections.Generic;
using System.Text;
using com.kleberswf.lib.core;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class PlayerStatsBoosts
{
    /// <summary>
    /// All nine Stats keyed by type, filled by InitStatsModifiers and read by GetStats, ClearBoosts
    /// and ToString.
    /// </summary>
    private Dictionary<Stats.StatsType, Stats> _statsDict;
    /// <summary>
    /// Scalers start at base 100, which GetScaledValueOf reads as a percentage.
    /// </summary>
    private ScalerStats _moneyMatchBonus;
    private ScalerStats _moneyGoalBonus;
    private ScalerStats _moneyAssistBonus;

    private ScalerStats _trainingStatsBonus;
    private ScalerStats _trainingEnergyDiscount;
    private ScalerStats _trainingMoodDiscount;


    /// <summary>
    /// Current booster per boosted slot; only the Boots, Trainer and Agent keys exist, and a slot
    /// without a booster maps to null.
    /// </summary>
    private Dictionary<Item.Category, Booster> _equipmentBoosters;

    public AttributeStats strength { get; private set; }
    public AttributeStats speed { get; private set; }
    public AttributeStats skill { get; private set; }

    /// <summary>
    /// Each call replaces every Stats object, so references taken from an earlier call stop
    /// receiving modifiers.
    /// </summary>
    public void InitStatsModifiers()
    {
        Player player = Singleton<GameManager>.Instance.player;

        // Base values are copied now; later changes through Player.UpdateStat reach these stats
        // only when InitStatsModifiers runs again.
        strength = new AttributeStats(player.BaseStrength, Stats.StatsType.Strength);
        speed = new AttributeStats(player.BaseSpeed, Stats.StatsType.Speed);
        skill = new AttributeStats(player.BaseSkill, Stats.StatsType.Skill);

        _moneyMatchBonus = new ScalerStats(Stats.StatsType.Money_Match_Bonus);
        _moneyGoalBonus = new ScalerStats(Stats.StatsType.Money_Goal_Bonus);
        _moneyAssistBonus = new ScalerStats(Stats.StatsType.Money_Assist_Bonus);

        _trainingStatsBonus = new ScalerStats(Stats.StatsType.Training_Stats_Bonus);
        _trainingEnergyDiscount = new ScalerStats(Stats.StatsType.Training_Energy_Discount);
        _trainingMoodDiscount = new ScalerStats(Stats.StatsType.Training_Mood_Discount);

        _statsDict = new Dictionary<Stats.StatsType, Stats>()
        {
            { Stats.StatsType.Strength, strength },
            { Stats.StatsType.Speed, speed },
            { Stats.StatsType.Skill, skill },

            { Stats.StatsType.Money_Match_Bonus, _moneyMatchBonus},
            { Stats.StatsType.Money_Goal_Bonus, _moneyGoalBonus},
            { Stats.StatsType.Money_Assist_Bonus, _moneyAssistBonus},

            { Stats.StatsType.Training_Stats_Bonus, _trainingStatsBonus},
            { Stats.StatsType.Training_Energy_Discount, _trainingEnergyDiscount},
            { Stats.StatsType.Training_Mood_Discount, _trainingMoodDiscount},
        };

        Equipment equipment = player.Equipment;

        // The as casts leave null for an empty slot or a non-booster item; _UpdateBooster skips
        // those.
        _equipmentBoosters = new Dictionary<Item.Category, Booster>()
        {
            { Item.Category.Boots, equipment.GetItem(Item.Category.Boots) as Booster },
            { Item.Category.Trainer, equipment.GetItem(Item.Category.Trainer) as Booster },
            { Item.Category.Agent, equipment.GetItem(Item.Category.Agent) as Booster }
        };

        UpdateModifiers();
    }

    public void UpdateModifiers()
    {
        // Nothing to apply before InitStatsModifiers has run.
        if (_equipmentBoosters == null || _equipmentBoosters.Keys.Count == 0)
        {
            return;
        }

        // Clearing first stops repeated calls from stacking the same booster effects twice.
        ClearBoosts();

        foreach (Booster boost in _equipmentBoosters.Values)
        {
            _UpdateBooster(boost);
        }
        
    }

    public void ClearBoosts()
    {
        if (_statsDict == null || _statsDict.Keys.Count == 0)
        {
            return;
        }

        // Removes modifiers only; base values stay.
        foreach (Stats value in _statsDict.Values)
        {
            value.ClearModifiers();
        }

    }

    public void ChangeBooster(Booster booster)
    {
        // Only categories already keyed are replaced; modifiers are recomputed either way.
        Item.Category category = booster.GetCategory();
        if (_equipmentBoosters.ContainsKey(category))
        {
            _equipmentBoosters[category] = booster;
        }
        UpdateModifiers();
    }

    private void _UpdateBooster(Booster booster)
    {
        if (booster == null)
        {
            return;
        }

        // effectTypes and effectValues are parallel arrays read by the same index; None entries
        // are skipped.
        for (int i = 0; i < booster.effectTypes.Length; i++)
        {
            if (booster.effectTypes[i] != Item.EffectType.None)
            {
                _AddItemEffect(booster.effectTypes[i], booster.effectValues[i]);
            }
        }
    }
    
    private void _AddItemEffect(Item.EffectType effectType, int modValue)
    {
     
        // Every applied effect re-announces the three base attributes, so one booster with three
        // effects sends nine view updates.
        GameEventsManager.UpdatePlayerAttributeView(AttributType.Strength, Singleton<GameManager>.Instance.player.BaseStrength);
        GameEventsManager.UpdatePlayerAttributeView(AttributType.Speed, Singleton<GameManager>.Instance.player.BaseSpeed);
        GameEventsManager.UpdatePlayerAttributeView(AttributType.Skill, Singleton<GameManager>.Instance.player.BaseSkill);
    

        switch (effectType)
        {
            //stats
            case Item.EffectType.Stats_Flat:
                // Stats_Flat and Stats_Percentage give the same value to all three attributes.
                strength.AddModifier(modValue, StatsModifier.ModifierType.FlatAdd);
                speed.AddModifier(modValue, StatsModifier.ModifierType.FlatAdd);
                skill.AddModifier(modValue, StatsModifier.ModifierType.FlatAdd);
                break;

            case Item.EffectType.Stats_Percentage:
                strength.AddModifier(modValue, StatsModifier.ModifierType.PercentageAdd);
                speed.AddModifier(modValue, StatsModifier.ModifierType.PercentageAdd);
                skill.AddModifier(modValue, StatsModifier.ModifierType.PercentageAdd);
                break;

            case Item.EffectType.Strength_Flat:
                strength.AddModifier(modValue, StatsModifier.ModifierType.FlatAdd);
                break;

            case Item.EffectType.Strength_Percentage:
                strength.AddModifier(modValue, StatsModifier.ModifierType.PercentageAdd);
                break;

            case Item.EffectType.Speed_Flat:
                speed.AddModifier(modValue, StatsModifier.ModifierType.FlatAdd);
                break;

            case Item.EffectType.Speed_Percentage:
                speed.AddModifier(modValue, StatsModifier.ModifierType.PercentageAdd);
                break;

            case Item.EffectType.Skill_Flat:
                skill.AddModifier(modValue, StatsModifier.ModifierType.FlatAdd);
                break;

            case Item.EffectType.Skill_Percentage:
                skill.AddModifier(modValue, StatsModifier.ModifierType.PercentageAdd);
                break;

            case Item.EffectType.Money_Bonus_Match:
                // Money and training effects always use flat modifiers on their scalers.
                _moneyMatchBonus.AddModifier(modValue, StatsModifier.ModifierType.FlatAdd);
                break;

            case Item.EffectType.Money_Bonus_Goal:
                _moneyGoalBonus.AddModifier(modValue, StatsModifier.ModifierType.FlatAdd);
                break;

            case Item.EffectType.Money_Bonus_Assist:
                _moneyAssistBonus.AddModifier(modValue, StatsModifier.ModifierType.FlatAdd);
                break;

            case Item.EffectType.Training_Stats_Bonus:
                _trainingStatsBonus.AddModifier(modValue, StatsModifier.ModifierType.FlatAdd);
                break;

            case Item.EffectType.Training_Energy_Discount:
                // Discounts are negated, so a discount of 20 adds a flat -20 to its scaler.
                _trainingEnergyDiscount.AddModifier(-modValue, StatsModifier.ModifierType.FlatAdd);
                break;

            case Item.EffectType.Training_Mood_Discount:
                _trainingMoodDiscount.AddModifier(-modValue, StatsModifier.ModifierType.FlatAdd);
                break;
        }
    }

    public ObscuredInt GetModifiedStats(Stats.StatsType key)
    {
        Stats stats = GetStats(key);
        
        if (stats != null)
        {
            // Cast to int before wrapping; -1 marks a type that has no stats.
            return (int) stats.GetModifiedValue();
        }
        
        Debug.Log("Stats not found");
        return -1;
    }

    public ObscuredInt GetBonusStats(Stats.StatsType key)
    {
        Stats stats = GetStats(key);

        if (stats != null)
        {
            return (int) stats.GetBonusValue();
        }
        
        Debug.Log("Stats not found");
        return -1;
    }

    public ObscuredInt GetScaledStatsOf(Stats.StatsType key, int value)
    {
        Stats stats = GetStats(key);
        
        if (stats == null)
        {
            Debug.Log("Stats not found");
            return -1;
        }
        
        // Only scalers can scale: asking with Strength logs and returns -1.
        if (!(stats is ScalerStats))
        {
            Debug.Log("Stats is not scaler");
            return -1;
        }
        
        // A scaler whose modified value is 150 turns 40 into 60.
        return ((ScalerStats) stats).GetScaledValueOf(value);
    }

    public Stats GetStats(Stats.StatsType key)
    {
        // Returns null for a missing key; if InitStatsModifiers never ran, the dictionary is null
        // and this throws NullReferenceException.
        return _statsDict.ContainsKey(key) ? _statsDict[key] : null;
    }

    public override string ToString()
    {
        StringBuilder sb = new StringBuilder();

        // One stat per line in dictionary order, with no trailing newline.
        List<Stats> statsList = new List<Stats>(_statsDict.Values);
        for (int i = 0; i < statsList.Count; i++)
        {
            sb.Append(statsList[i].ToString());
            if (i < statsList.Count - 1)
            {
                sb.AppendLine();
            }
        }
        return sb.ToString();
    }
}
