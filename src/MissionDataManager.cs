/*
 * Loads two mission tables from JSON text assets under Resources and serves missions by id. Load
 * must run first: LoadMission deserializes each file into a list and keys every entry by its id
 * through _AddMission, and only after both tables are filled is IsLoaded set, since every table
 * getter reads those dictionaries. A fixed waiting mission built in the field initializer is
 * returned apart from both tables.
 */
using System;
using RenlaBex;
using com.kleberswf.lib.core;
using SSBall;
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

public class MissionDataManager : Singleton<MissionDataManager>
{
    public enum TriggerType
    {
        [StringValue("Strength")]
        Strength = 0,
        [StringValue("Skill")]
        Skill = 1,
        [StringValue("Speed")]
        Speed = 2,
        [StringValue("Training Activity")]
        Training_Activity = 3,
        [StringValue("Strength Training")]
        Strength_Training = 4,
        [StringValue("Skill Training")]
        Skill_Training = 5,
        [StringValue("Speed Training")]
        Speed_Training = 6,
        [StringValue("Leisure Activity")]
        Leisure_Activity = 7,
    }

    private Dictionary<int, MissionData> _mainMissionDatabase; // ID as key.
    private Dictionary<int, MissionData> _subMissionDatabase; // ID as key.

    /// <summary>
    /// Not stored in either dictionary, so id lookups and the random sub-mission pick never return
    /// it.
    /// </summary>
    private MissionData waitingData = new MissionData("waiting", 0, MissionData.MissionType.SUB_MISSION.ToString(), "Waiting", MissionData.ObjectiveType.WAITING.ToString(), MissionData.ObjectiveType.WAITING.ToString(), "waiting", 3600, "none", "none", 0, "none", "none", 0, "none", false, "none");
    public bool IsLoaded { get; private set; }

    /// <summary>
    /// Folder and file name are joined into a Resources path, so the files must lie under a
    /// Resources folder and are named without extension.
    /// </summary>
    public string dataLoadPath = "Data";
    public string dataMainFileName = "ProgressMissions";
    public string dataSubFileName = "RandomMissions";

    [AdvancedInspector.Inspect]
    public void Load()
    {
        LoadMission(dataLoadPath, dataMainFileName, out _mainMissionDatabase);
        LoadMission(dataLoadPath, dataSubFileName, out _subMissionDatabase);

        IsLoaded = true;
    }

    private void LoadMission(string dataPath, string dataFile, out Dictionary<int, MissionData> dictionary)
    {
        var path = System.IO.Path.Combine(dataPath, dataFile);
        var jsonText = Resources.Load<TextAsset>(path).text;

        JsonSerializerSettings settings = new JsonSerializerSettings();
        // Auto reads type names from the JSON only where an object's type differs from the
        // declared one; the added converter takes part in the same pass.
        settings.TypeNameHandling = TypeNameHandling.Auto;
        settings.Converters.Add(new ObscuredValueConverter());

        var missions = JsonConvert.DeserializeObject<List<MissionData>>(jsonText, settings);

        // A fresh dictionary is built on each call, so running Load again replaces both tables
        // instead of merging into them.
        dictionary = new Dictionary<int, MissionData>();
        foreach (var mission in missions)
        {
            _AddMission(mission, ref dictionary);
        }
    }

    private void _AddMission(MissionData mission, ref Dictionary<int, MissionData> dictionary)
    {
        var key = mission.id;
        if (!dictionary.ContainsKey(key))
            dictionary.Add(mission.id, mission);
        // A later mission with an id already present replaces the earlier one, so with duplicate
        // ids the last entry in the file wins.
        dictionary[key] = mission;
    }

    public MissionData GetWaitingMissionData()
    {
        return waitingData;
    }

    public int GetMainMissionLength()
    {
        return _mainMissionDatabase.Count;
    }

    public MissionData GetMainMissionData(int missionID)
    {
        // Throws KeyNotFoundException for an id that is not in the table.
        return _mainMissionDatabase[missionID];
    }

    public MissionData GetSubMissionData()
    {
        // Ids run from 1; integer Range excludes its upper bound, so with 10 random missions this
        // picks ids 1..10.
        return GetSubMissionData(UnityEngine.Random.Range(1, _subMissionDatabase.Count + 1));
    }

    public MissionData GetSubMissionData(int missionID)
    {
        return _subMissionDatabase[missionID];
    }

    #region Getter

    public List<int> GetMainMissionIDs()
    {
        // The list is a copy of the keys, so callers may change it without touching the table.
        return new List<int>(_mainMissionDatabase.Keys);
    }

    public List<int> GetSubMissionIDs()
    {
        return new List<int>(_subMissionDatabase.Keys);
    }

    #endregion
}
