using System.Collections.Generic;
using Soccer.Tournament;

/// <summary>
/// The football world: every tournament and team by name, and the match the player plays next.
/// It is kept with the save.
/// </summary>
public static class TournamentModel
{
	private const string TournamentsKey = "FootballTournament";
	private const string TeamsKey = "FootballTeams";
	private const string CurrentMatchKey = "CurrentMatch";

	public static Dictionary<string, Tournament> FootballTournament = new Dictionary<string, Tournament>();
	public static Dictionary<string, Team> FootballTeams = new Dictionary<string, Team>();
	public static FixtureMatch CurrentMatch;

	public static FixtureMatch GetCurrentMatch()
	{
		return CurrentMatch;
	}

	/// <summary>
	/// Takes the saved world, or starts an empty one when none is saved.
	/// </summary>
	public static void LoadData()
	{
		FootballTournament = ES2.Exists(TournamentsKey) ? ES2.Load<Dictionary<string, Tournament>>(TournamentsKey) : new Dictionary<string, Tournament>();
		FootballTeams = ES2.Exists(TeamsKey) ? ES2.Load<Dictionary<string, Team>>(TeamsKey) : new Dictionary<string, Team>();
		CurrentMatch = ES2.Exists(CurrentMatchKey) ? ES2.Load<FixtureMatch>(CurrentMatchKey) : null;
	}

	public static void SaveData()
	{
		ES2.Save(FootballTournament, TournamentsKey);
		ES2.Save(FootballTeams, TeamsKey);
		ES2.Save(CurrentMatch, CurrentMatchKey);
	}
}
