/*
 * Each public method builds a dictionary of named values for one game event, with the key "event"
 * naming it, and hands it to Send. Send logs that name, passes the dictionary to the static
 * OnSendAnalyticsData subscribers, and then passes it to AnalyticsUpload.Upload.
 */
using System.Collections.Generic;
using com.kleberswf.lib.core;
using UnityEngine;

/// <summary>
/// Turns each game event into a set of named values, sends it to whoever listens and uploads it.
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

	public void PlayMatchAnalyticsEvent(MatchStartAnalyticsData data)
	{
		Send(new Dictionary<string, object> {
			{ "event", "play_match" },
			{ "match", data.Match.MatchOwner },
			{ "home", data.Match.HomeTeamName },
			{ "away", data.Match.AwayTeamName },
			{ "team_level", data.PlayerTeamLevel },
			{ "opponent_level", data.OpponentLevel },
		});
	}

	public void EndMatchAnalyticsEvent(MatchEndAnalyticsData data)
	{
		// The score goes as one string, home first: home 2 and away 1 give "2-1".
		Send(new Dictionary<string, object> {
			{ "event", "end_match" },
			{ "match", data.Match.MatchOwner },
			{ "score", data.Match.HomeScore + "-" + data.Match.AwayScore },
			{ "mood", data.Mood },
			{ "strength_success", data.QTEStrengthSuccess },
			{ "skill_success", data.QTESkillSuccess },
			{ "speed_success", data.QTESpeedSuccess },
			{ "strength_failed", data.QTEStrengthFailed },
			{ "skill_failed", data.QTESkillFailed },
			{ "speed_failed", data.QTESpeedFailed },
		});
	}

	private void Send(Dictionary<string, object> data)
	{
		// Every public method sets the "event" key, so this lookup always finds it.
		Debug.Log("Analytics: " + data["event"]);
		// Listeners get the same dictionary instance that is uploaded next, so any change a
		// listener makes reaches the upload. With no listener, the data is still uploaded.
		if (OnSendAnalyticsData != null) OnSendAnalyticsData(data);
		AnalyticsUpload.Upload(data);
	}
}
