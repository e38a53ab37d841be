using System.Collections.Generic;
using System.Linq;
using Google2u;
using Newtonsoft.Json;
using Soccer.Tournament;
using UnityEngine;

/// <summary>
/// The world's sheets: teams, leagues (lowest first) and cups, read once from the data files under
/// Resources, and what follows from them.
/// </summary>
public static class TournamentData
{
	private static List<TeamsRow> _teams;
	private static List<LeaguesRow> _leagues;
	private static List<CupsRow> _cups;

	private static List<T> Load<T>(string file)
	{
		return JsonConvert.DeserializeObject<List<T>>(Resources.Load<TextAsset>("Data/" + file).text);
	}

	public static List<TeamsRow> GetAllTeam()
	{
		return _teams ?? (_teams = Load<TeamsRow>("Teams"));
	}

	public static List<LeaguesRow> AllLeagues
	{
		get { return _leagues ?? (_leagues = Load<LeaguesRow>("Leagues")); }
	}

	public static List<LeaguesRow> GetAllLeague()
	{
		return AllLeagues;
	}

	/// <summary>
	/// Participants holds how many teams each league gives, in league order.
	/// </summary>
	public static List<CupsRow> GetAllCup()
	{
		if (_cups == null) {
			_cups = Load<CupsRow>("Cups");
			foreach (CupsRow cup in _cups) {
				cup.Participants = new List<int> { cup.League1Team, cup.League2Team, cup.League3Team, cup.League4Team, cup.League5Team };
			}
		}
		return _cups;
	}

	/// <summary>
	/// End once every league has played all its matches, Start while none has played one, League
	/// once the cups are over and only league matches are left, Middle otherwise.
	/// </summary>
	public static SeasonPhase GetSeasonPhase()
	{
		List<Tournament> tournaments = TournamentModel.FootballTournament.Values.ToList();
		List<Tournament> leagues = tournaments.FindAll(x => x is League);
		if (leagues.All(x => x.IsEnded())) {
			return SeasonPhase.End;
		}
		if (!leagues.Any(x => x.TournamentRoundMatches.Values.Any(week => week.Any(match => match.isMatchPlayed)))) {
			return SeasonPhase.Start;
		}
		return tournaments.FindAll(x => x is Cup).All(x => x.IsEnded()) ? SeasonPhase.League : SeasonPhase.Middle;
	}

	public static Team GetTeamData(string teamName)
	{
		return TournamentController.GetTeamStats(teamName);
	}

	public static Tournament GetCurrentTeamLeague(string teamName)
	{
		return TournamentController.GetTeamLeague(teamName);
	}

	/// <summary>
	/// The place of the team's league among all leagues, 0 for the lowest.
	/// </summary>
	public static int GetCurrentTeamPosition(string teamName)
	{
		string league = TournamentController.GetTeamCurrentLeague(teamName);
		return AllLeagues.FindIndex(x => x.Name == league);
	}
}
