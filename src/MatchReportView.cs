using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The commentary lines for each match report, read from Resources/Data/MatchCommentary: each
/// line's storyId names its ReportID. ReportType is how a report is shown; each ReportID's
/// StringValue names one.
/// </summary>
public class MatchReportView : MonoBehaviour
{
	public enum ReportType
	{
		MatchTime,
		Normal,
		MiniGame,
		Goal,
	}

	public string dataPath = "Data/MatchCommentary";

	public Dictionary<ReportID, List<MatchCommentary>> matchCommentary = new Dictionary<ReportID, List<MatchCommentary>>();

	void Awake()
	{
		JsonSerializerSettings settings = new JsonSerializerSettings();
		settings.Converters.Add(new ObscuredValueConverter());
		List<MatchCommentary> lines = JsonConvert.DeserializeObject<List<MatchCommentary>>(Resources.Load<TextAsset>(dataPath).text, settings);
		foreach (MatchCommentary line in lines) {
			ReportID reportID = (ReportID)Enum.Parse(typeof(ReportID), line.storyId);
			if (!matchCommentary.ContainsKey(reportID)) {
				matchCommentary.Add(reportID, new List<MatchCommentary>());
			}
			matchCommentary[reportID].Add(line);
		}
	}
}
