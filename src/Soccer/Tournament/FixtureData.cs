using System.Collections.Generic;

namespace Soccer.Tournament
{
	/// <summary>
	/// One week of a tournament's matches, as the match screens show it.
	/// </summary>
	public class MatchFixtureData
	{
		public string TournamentName;
		public string TournamentId;
		public string Week;
		public List<FixtureMatch> Matches;

		public MatchFixtureData(string tournamentName, string tournamentId, string week, List<FixtureMatch> matches)
		{
			TournamentName = tournamentName;
			TournamentId = tournamentId;
			Week = week;
			Matches = matches;
		}
	}

	/// <summary>
	/// Every match of one team, in round order.
	/// </summary>
	public class TeamFixturesData
	{
		public string TeamName;
		public string TeamId;
		public List<FixtureMatch> Matches;

		public TeamFixturesData(string teamName, string teamId, List<FixtureMatch> matches)
		{
			TeamName = teamName;
			TeamId = teamId;
			Matches = matches;
		}
	}

	/// <summary>
	/// A tournament's table, sorted.
	/// </summary>
	public class LeagueTableData
	{
		public string TournamentName;
		public string TournamentId;
		public List<Team> Table;

		public LeagueTableData(string tournamentName, string tournamentId, List<Team> table)
		{
			TournamentName = tournamentName;
			TournamentId = tournamentId;
			Table = table;
		}
	}

	/// <summary>
	/// A team as a row of the fixture windows.
	/// </summary>
	public class TeamData
	{
	}
}
