using System.Collections.Generic;
using com.kleberswf.lib.core;
using UnityEngine;

/// <summary>
/// Turns each game event into a set of named values and sends it to whoever listens.
/// </summary>
public class AnalyticsSender : Singleton<AnalyticsSender>
{
	public delegate void SendAnalyticsData(Dictionary<string, object> data);
	public static event SendAnalyticsData OnSendAnalyticsData;

	public void FinishMissionEvent(string missionId, bool isMainMission)
	{
		Send(new Dictionary<string, object> {
			{ "event", "finish_mission" },
			{ "mission_id", missionId },
			{ "mission_type", isMainMission ? "main" : "sub" },
		});
	}

	public void CurrencyUpdateNonIAPEvent(TransactionNonIAPAnalyticsData data)
	{
		Send(new Dictionary<string, object> {
			{ "event", "currency_update" },
			{ "currency", data.CurrencyType },
			{ "transaction", data.TransactionType },
			{ "place", data.TransactionPlace },
			{ "item_id", data.ItemID },
		});
	}

	private void Send(Dictionary<string, object> data)
	{
		Debug.Log("Analytics: " + data["event"]);
		if (OnSendAnalyticsData != null) OnSendAnalyticsData(data);
	}
}
