using System.Collections.Generic;
using com.kleberswf.lib.core;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The activities (training, leisure and match events) read from Resources/Data/Activities and
/// indexed by id.
/// </summary>
public class ActivityDataManager : Singleton<ActivityDataManager>
{
	private Dictionary<string, Activity> _activityDatabase;
	public bool IsLoaded { get; private set; }

	public string dataPath = "Data/Activities";

	public void Load()
	{
		_activityDatabase = new Dictionary<string, Activity>();
		foreach (Activity activity in JsonConvert.DeserializeObject<List<Activity>>(Resources.Load<TextAsset>(dataPath).text)) {
			_activityDatabase[activity.id] = activity;
		}
		IsLoaded = true;
	}

	public Activity GetActivity(string id)
	{
		return _activityDatabase[id];
	}
}
