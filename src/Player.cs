/*
 * Holds one player's profile: base attributes, currencies, energy, mood, rating, team, trophies,
 * match records and equipped items. The Update methods change a value, clamp it where the rules
 * need that, and then announce the new value through GameEventsManager so views refresh; money and
 * energy changes also report progress to MissionManager. Mood is bucketed by four ascending
 * thresholds that pair with face resource paths. Default equipment comes from
 * defaultPlayerItemsDict, and any booster placed that way is passed to the PlayerStatsBoosts this
 * player owns, which then recomputes its modifiers.
 */
using System.Collections.Generic;
using SSBall;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using com.kleberswf.lib.core;
using AdvancedInspector;

[System.Serializable]
public class Player
{
    /// <summary>
    /// Default item ids used by the parameterless constructor's Equipment; the agent and trainer
    /// defaults are empty, which means no item in that slot.
    /// </summary>
    [HideInInspector]
    public const string DEFAULT_HAIR_ID = "player_hair_default";
    [HideInInspector]
    public const string DEFAULT_FACIAL_HAIR_ID = "player_facialhair_none";
    [HideInInspector]
    public const string DEFAULT_BOOTS_ID = "boot_001";
    [HideInInspector]
    public const string DEFAULT_TRAINING_KIT_ID = "player_trainingkit_basic";
    [HideInInspector]
    public const string DEFAULT_AGENT_ID = "";
    [HideInInspector]
    public const string DEFAULT_TRAINER_ID = "";

    /// <summary>
    /// Keys of the records dictionary. SaveRecord and UpdateRecord only accept keys already
    /// present, so a new record type has to be added to both default sets that build the
    /// dictionary.
    /// </summary>
    [HideInInspector]
    public const string RECORDS_MATCH_PLAYED = "Match Played";
    [HideInInspector]
    public const string RECORDS_GOAL = "Goal";
    [HideInInspector]
    public const string RECORDS_ASSIST_SUCCESS = "Assist";
    [HideInInspector]
    public const string RECORDS_DRIBBLE_SUCCESS = "Dribble";
    [HideInInspector]
    public const string RECORDS_SHOOT_SUCCESS = "Shoot";
    [HideInInspector]
    public const string RECORDS_PASSING_SUCCESS = "Passing";
    [HideInInspector]
    public const string RECORDS_TACKLING_SUCCESS = "Tackling";
    [HideInInspector]
    public const string RECORDS_HEADING_SUCCESS = "Heading";
    [HideInInspector]
    public const string RECORDS_MARKING_SUCCESS = "Marking";
    [HideInInspector]
    public const string RECORDS_MAN_OF_THE_MATCH = "Man of the Match";

    /// <summary>
    /// Default item per category for SetDefaultEquipment; an empty id clears the slot instead of
    /// looking up an item. Its keys also decide which slots SetDefaultAllEquipments resets.
    /// </summary>
    public Dictionary<Item.Category, string> defaultPlayerItemsDict = new Dictionary<Item.Category, string>()
    {
        {Item.Category.Hair, "player_hair_striker"},
        {Item.Category.FacialHair, "player_hair_none"},
        {Item.Category.Boots, DEFAULT_BOOTS_ID},
        {Item.Category.TrainingKit, DEFAULT_TRAINING_KIT_ID},
        {Item.Category.Agent, string.Empty},
        {Item.Category.Trainer, string.Empty}
    };

    /// <summary>
    /// Owned by this player for its whole life; only its contents change, rebuilt from the equipped
    /// boosters.
    /// </summary>
    private readonly PlayerStatsBoosts _statsBoosts = new PlayerStatsBoosts();

    /// <summary>
    /// ObscuredInt converts implicitly to and from int, so the int properties below wrap these
    /// fields directly.
    /// </summary>
    private ObscuredInt _baseStrength = 20;

    private ObscuredInt _baseSpeed = 15;

    private ObscuredInt _baseSkill = 25;

    private ObscuredInt _money = 100000;
    private ObscuredInt _footbucks = 500;
    /// <summary>
    /// Starts full, since MaxEnergy is 100.
    /// </summary>
    private ObscuredInt _energy = MaxEnergy;
    private ObscuredInt _mood = 50;

    [ReadOnly]
    [Inspect]
    public string PlayerName = "PLAYER";
    
    [Inspect]
    [ReadOnly]
    public string CurrentTeamName = "Bali United";
    private ObscuredInt playerRating = 8;
    /// <summary>
    /// Builds default equipment, zeroed records and an 11-slot trophy array; every other
    /// constructor chains into this one, so these defaults exist before any overload replaces them.
    /// </summary>
    public Player()
    {
        this.Equipment = new Equipment(DEFAULT_HAIR_ID, DEFAULT_FACIAL_HAIR_ID, DEFAULT_BOOTS_ID,
            DEFAULT_TRAINING_KIT_ID, string.Empty, string.Empty);
        _records = new Dictionary<string, int>()
        {
            { RECORDS_MATCH_PLAYED, 0 },
            { RECORDS_GOAL, 0 },
            { RECORDS_ASSIST_SUCCESS, 0 },
            { RECORDS_DRIBBLE_SUCCESS, 0 },
            { RECORDS_SHOOT_SUCCESS, 0 },
            { RECORDS_PASSING_SUCCESS, 0 },
            { RECORDS_TACKLING_SUCCESS, 0 },
            { RECORDS_HEADING_SUCCESS, 0 },
            { RECORDS_MARKING_SUCCESS, 0 },
            { RECORDS_MAN_OF_THE_MATCH, 0 }, 
        };
        _trophy = new bool[11];
    }

    public Player(string name)
        : this()
    {
        this.PlayerName = name;
    }

    /// <summary>
    /// Overwrites the field defaults with the given values; nothing is clamped here, unlike in
    /// UpdateEnergy and UpdateMood.
    /// </summary>
    public Player(string name, int baseStrength, int baseSpeed, int baseSkill, int money, int footbucks, int energy, int mood, int rating, string teamName)
        : this(name)
    {
        _baseStrength = baseStrength;
        _baseSpeed = baseSpeed;
        _baseSkill = baseSkill;
        _money = money;
        _footbucks = footbucks;
        _energy = energy;
        _mood = mood;
        playerRating = rating;
        CurrentTeamName = teamName;
    }

    /// <summary>
    /// These overloads replace the equipment, records and trophies built by Player(); a null
    /// records or trophy argument is stored as given, and only the property getters later
    /// substitute defaults.
    /// </summary>
    public Player(int strength, int speed, int skill, int coins, int footbucks, int energy, int mood, string name, int rating, string teamName, Equipment equipment)
        :this(name, strength, speed, skill, coins, footbucks, energy, mood, rating, teamName)
    {
        Equipment = equipment;
    }

    public Player(int strength, int speed, int skill, int coins, int footbucks, int energy, int mood, string name, int rating, string teamName, Equipment equipment, Dictionary<string, int> records)
    : this(name, strength, speed, skill, coins, footbucks, energy, mood, rating, teamName)
    {
        Equipment = equipment;
        _records = records;
    }
    
    public Player(int strength, int speed, int skill, int coins, int footbucks, int energy, int mood, string name, int rating, string teamName, Equipment equipment, Dictionary<string, int> records, bool[] trophy)
        : this(name, strength, speed, skill, coins, footbucks, energy, mood, rating, teamName)
    {
        Equipment = equipment;
        _records = records;
        _trophy = trophy;
    }

    private static readonly ObscuredInt _maxMood = 100;

    /// <summary>
    /// Ascending upper bounds of the four mood bands; index i pairs with _moodFaces[i]. A value
    /// belongs to the first band whose bound it does not exceed.
    /// </summary>
    private static readonly ObscuredInt[] _moodThresholds = new ObscuredInt[]
    {
        25,
        50,
        75,
        100
    };

    private static readonly string[] _moodFaces = new string[]
    {
        "UI/mood25",
        "UI/mood50",
        "UI/mood75",
        "UI/mood100"
    };


    public PlayerStatsBoosts StatsBoosts
    {
        get { return _statsBoosts; }
    }

    [ReadOnly]
    [Inspect]
    public int BaseStrength
    {
        get { return _baseStrength; }
        set { _baseStrength = value; }
    }

    [Inspect]
    [ReadOnly]
    public int BaseSpeed
    {
        get { return _baseSpeed; }
        set { _baseSpeed = value; }
    }

    [Inspect]
    [ReadOnly]
    public int BaseSkill
    {
        get { return _baseSkill; }
        set { _baseSkill = value; }
    }

    /// <summary>
    /// Adds to the base value and reports the new base total; the boosted stats in StatsBoosts are
    /// not recomputed here. Attribute types other than these three are ignored.
    /// </summary>
    public void UpdateStat(AttributType attributType, int addValue)
    {
        if (attributType == AttributType.Strength)
        {
            BaseStrength += addValue;
            GameEventsManager.UpdatePlayerAttributeView(attributType, BaseStrength);
        }
        else if (attributType == AttributType.Speed)
        {
            BaseSpeed += addValue;
            GameEventsManager.UpdatePlayerAttributeView(attributType, BaseSpeed);
        }
        else if (attributType == AttributType.Skill)
        {
            BaseSkill += addValue;
            GameEventsManager.UpdatePlayerAttributeView(attributType, BaseSkill);
        }
    }

    [ReadOnly]
    [Inspect]
    public int Money
    {
        get { return _money; }
        set { _money = value; }
    }

    /// <summary>
    /// Mission progress is always a positive amount: earning 300 triggers gain_soft with 300, and
    /// addValue -300 triggers spnd_soft with 300. Zero triggers neither but still refreshes the
    /// view. No lower bound is applied to the total.
    /// </summary>
    public void UpdateMoney(int addValue)
    {
        if (addValue > 0)
        {
            MissionManager.Instance.TriggerMission(MissionData.ObjectiveType.gain_soft, addValue);
        }
        else if (addValue < 0)
        {
            MissionManager.Instance.TriggerMission(MissionData.ObjectiveType.spnd_soft, -addValue);
        }
        
        Money += addValue;
        GameEventsManager.UpdatePlayerAttributeView(AttributType.Money, Money);
    }

    /// <summary>
    /// Compares rewardType with the enum member names using case-sensitive string.Equals, so
    /// "Money" reaches UpdateMoney while unknown names do nothing. Going through the Update methods
    /// means their clamping and mission rules apply.
    /// </summary>
    public void ClaimReward(string rewardType, int rewardValue)
    {
        if (rewardType.Equals(AttributType.Money.ToString()))
        {
            UpdateMoney(rewardValue);
        }
        else if (rewardType.Equals(AttributType.Footbucks.ToString()))
        {
            UpdateFootbucks(rewardValue);
        }
        else if (rewardType.Equals(AttributType.Mood.ToString()))
        {
            UpdateMood(rewardValue);
        }
        else if (rewardType.Equals(AttributType.Energy.ToString()))
        {
            UpdateEnergy(rewardValue);
        }
    }
    
    [ReadOnly]
    [Inspect]
    public int Footbucks
    {
        get { return _footbucks; }
        set { _footbucks = value; }
    }

    /// <summary>
    /// Unlike UpdateMoney, no mission is triggered and no bound is applied.
    /// </summary>
    public void UpdateFootbucks(int addValue)
    {
        _footbucks += addValue;
        GameEventsManager.UpdatePlayerAttributeView(AttributType.Footbucks, Footbucks);
    }

    [ReadOnly]
    [Inspect]
    public int Energy
    {
        get { return _energy; }
        set { _energy = value; }
    }

    /// <summary>
    /// Fixed at 100; it also seeds _energy.
    /// </summary>
    public static int MaxEnergy
    {
        get
        {
            ObscuredInt maxEnergy = 100;
            return maxEnergy;
        }
    }

    public float GetEnergyRatio()
    {
        // Float division, so 40 energy gives 0.4.
        return ((float)Energy/MaxEnergy);
    }

    public void UpdateEnergy(int addValue)
    {
        // Ignored while a TutorialManager exists and its tutorial is unfinished.
        if (TutorialManager.Instance != null && !TutorialManager.Instance.isTutorialCompleted)
        {
            return;
        }
        int currentEnergy = Energy + addValue;
        // Clamped to 0..100: with 10 energy, addValue -30 leaves 0, yet the energy mission below
        // still receives the requested 30 rather than the 10 actually removed.
        currentEnergy = Mathf.Clamp(currentEnergy, 0, MaxEnergy);
        Energy = currentEnergy;
        GameEventsManager.UpdatePlayerAttributeView(AttributType.Energy, Energy);
        if (addValue < 0)
        {
            MissionManager.Instance.TriggerMission(MissionData.ObjectiveType.energy, -addValue);
        }
    }

    [ReadOnly]
    [Inspect]
    public int Mood
    {
        get { return _mood; }
        set { _mood = value; }
    }

    #region Mood

    //max stats for mood earned from matches/tournaments, etc
    public static int MaxMood
    {
        get { return _maxMood; }
    }
    
    /// <summary>
    /// return the current mood value in float between 0 and 1
    /// </summary>
    public float GetMoodRatio()
    {
        return GetMoodRatio(Mood);
    }

    /// <summary>
    /// return the value threshold corresponding to given mood face
    /// </summary>
    public static int GetMoodThreshold(int index)
    {
        // Out-of-range indexes log an error and return -1.
        if (index < 0 || index >= _moodThresholds.Length)
        {
            Debug.LogError("GetMoodThreshold: index out of range");
            return -1;
        }
        return _moodThresholds[index];
    }
    
    /// <summary>
    /// return the value threshold in percentage
    /// </summary>
    public static int GetMoodThresholdPercentage(int index)
    {
        // Index 1 gives 50 * 100 / 100 = 50; an invalid index gives -1 * 100 / 100 = -1.
        return GetMoodThreshold(index) * 100 / MaxMood;
    }

    /// <summary>
    /// return the index of current mood threshold
    /// </summary>
    public int GetCurrentMoodThresholdIndex()
    {
        // Returns the first band whose bound is at least Mood, so a mood of 60 gives 2 (bound 75).
        // A mood above 100 matches no band and yields -1; UpdateMood never stores such a value,
        // but the Mood setter does not clamp.
        for (int i = 0; i < _moodThresholds.Length; i++)
        {
            if (Mood <= _moodThresholds[i])
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// use UpdateMood to add mood from matches and trainings
    /// </summary>
    public void UpdateMood(int addValue)
    {
        //adds the value to the mood
        _mood += addValue;

        // Keeps mood within 0..MaxMood, so adding 30 to 90 stores 100.
        _mood = Mathf.Clamp(_mood, 0, MaxMood);
        
        GameEventsManager.UpdatePlayerAttributeView(AttributType.Mood, _mood);
    }

    /// <param name="moodVal">current mood value</param>
    public static float GetMoodRatio(int moodVal)
    {
        // Clamped so out-of-range inputs still yield 0..1; 130 gives 1 and -10 gives 0.
        return Mathf.Clamp((float) moodVal/MaxMood, 0, 1);
    }

    public static string GetMoodFaceByIndex(int index)
    {
        // The bounds check uses _moodThresholds, which has the same four entries as _moodFaces.
        if (index < 0 || index >= _moodThresholds.Length)
        {
            Debug.LogError("GetMoodFace: index out of range");
            return string.Empty;
        }
        return _moodFaces[index];
    }

    public static string GetMoodFaceByValue(int value)
    {
        // 30 lands in the bound-50 band and returns "UI/mood50"; negative values land in the first
        // band, and anything above 100 returns an empty string.
        for (int i = 0; i < _moodThresholds.Length; i++)
        {
            if (value <= _moodThresholds[i])
            {
                return GetMoodFaceByIndex(i);
            }
        }
        return string.Empty;
    }

    public static string GetMoodFaceByRatio(float ratio)
    {
        // A ratio of 0.42 becomes 42 and returns the bound-50 face.
        return GetMoodFaceByValue(Mathf.RoundToInt(ratio*MaxMood));
    }

    public string GetMoodFace()
    {
        return GetMoodFaceByValue(Mood);
    }

    #endregion

    public void SetTeam(string targetTeam)
    {
        // The name is stored before the event fires, so listeners that read CurrentTeamName see
        // the new team.
        CurrentTeamName = targetTeam;
        GameEventsManager.ChangeTeam(targetTeam);
    }

    [Inspect]
    [ReadOnly]
    public int PlayerRating
    {
        get { return playerRating; }
        set
        {
            // Negative ratings are stored as 0.
            if (value < 0)
            {
                value = 0;
            }
            playerRating = value;
        }
    }

    public float GetGlobalStatsModifier()
    {
        // 2 while TimeManager reports the ad boost in effect, otherwise 1.
        return Singleton<TimeManager>.Instance.AdsBoostInEffect ? 2 : 1;
    }

    #region Trophy

    private bool[] _trophy;
    
    public bool[] trophy
    {
        // A null or empty array is replaced by a fresh 11-element array and stored, so this getter
        // never returns null.
        get { return _trophy = _trophy == null || _trophy.Length == 0 ? new bool[11] : _trophy; }
        set { _trophy = value; }
    }

    public void UpdateTrophy(int trophyID, bool isHave)
    {
        // Writes the field directly, so trophyID must lie within the array's length or the access
        // throws IndexOutOfRangeException.
        _trophy[trophyID] = isHave;
    }

    #endregion Trophy

    #region Records

    private Dictionary<string, int> _records;

    public Dictionary<string, int> records
    {
        get
        {
            // Rebuilds the constructor's zeroed set when the field is null or has no keys, so
            // callers of this getter always get every record key.
            if (_records == null || _records.Keys.Count == 0)
            {
                _records = new Dictionary<string, int>()
                {
                    { RECORDS_MATCH_PLAYED, 0 },
                    { RECORDS_GOAL, 0 },
                    { RECORDS_ASSIST_SUCCESS, 0 },
                    { RECORDS_DRIBBLE_SUCCESS, 0 },
                    { RECORDS_SHOOT_SUCCESS, 0 },
                    { RECORDS_PASSING_SUCCESS, 0 },
                    { RECORDS_TACKLING_SUCCESS, 0 },
                    { RECORDS_HEADING_SUCCESS, 0 },
                    { RECORDS_MARKING_SUCCESS, 0 },
                    { RECORDS_MAN_OF_THE_MATCH, 0 },
                };
            }
            return _records;
        }
        set
        {
            _records = value;
        }
    }

    public void SaveRecord(string key, int value)
    {
        // Only keys already present are overwritten; unknown keys log an error and change nothing.
        if (!_records.ContainsKey(key))
        {
            Debug.LogError("Record not found");
            return;
        }

        _records[key] = value;
    }

    /// <summary>
    /// Updates a record of a player with the value specified by key, and returns the updated value. If the key does not exist, returns -1.
    /// </summary>
    public int UpdateRecord(string key, int addValue)
    {
        //if the key does not exist, return -1
        if (!_records.ContainsKey(key))
        {
            Debug.LogError(key + " " + _records.Count + " Record not found");
            return -1;
        }

        //if the added value is less than zero, write a warning message
        if (addValue < 0)
        {
            // The negative value is still added after the warning. The new total is returned, so
            // Goal at 3 plus 2 stores and returns 5.
            Debug.LogWarning("Add value cannot be negative");
        }
        
        //updates the value of the record
        return _records[key] += addValue;
    }

    #endregion Records

    #region Equipment

    /// <summary>
    /// Replaced whole by the constructors and SetDefaultAllEquipments; otherwise changed slot by
    /// slot through Equipment.SetItem.
    /// </summary>
    public Equipment Equipment { get; private set; }

    public void SetDefaultEquipment(Item.Category category)
    {
        // The dictionary indexer throws KeyNotFoundException for a category missing from
        // defaultPlayerItemsDict.
        string defaultItemID = defaultPlayerItemsDict[category];

        if(string.IsNullOrEmpty(defaultItemID))
        {
            Equipment.SetItem(category, string.Empty);
            return;
        }

        // Loads item data on demand so GetItem can resolve the default id.
        if(!Singleton<ItemDataManager>.Instance.IsLoaded)
        {
            Singleton<ItemDataManager>.Instance.Load();
        }

        Item item = Singleton<ItemDataManager>.Instance.GetItem(defaultItemID);

        // Booster items also refresh the stat modifiers; ChangeBooster stores a booster only for
        // the Boots, Trainer and Agent slots but recomputes in every case.
        Booster booster = item as Booster;
        if (booster != null) {
            StatsBoosts.ChangeBooster(booster);
        }

        Equipment.SetItem(category, item);

        // Records a duration of -1 for the item through SaveManager.
        SaveManager.SetItemDuration(item.id, -1);
    }

    public void SetDefaultAllEquipments()
    {
        // Starts from a fresh Equipment, so any category not keyed in defaultPlayerItemsDict keeps
        // whatever Equipment() gives it.
        Equipment = new Equipment();

        foreach (Item.Category category in defaultPlayerItemsDict.Keys)
        {
            SetDefaultEquipment(category);
        }
    }

    #endregion Equipment
}
