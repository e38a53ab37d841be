using Soccer.Tournament;
using UnityEngine;

/// <summary>
/// The numbers behind matches and ratings.
/// </summary>
public static class MatchFormula
{
	/// <summary>
	/// Goal attempts each side gets in a simulated match.
	/// </summary>
	public const int SimulatedAttempts = 6;

	/// <summary>
	/// The player's rating is the average of the three stats, rounded.
	/// </summary>
	public static int GetPlayerStatsRating(int speed, int strength, int skill)
	{
		return Mathf.RoundToInt((speed + strength + skill) / 3f);
	}

	/// <summary>
	/// Plays a match out from the two teams' stats: each attempt of a side scores with a chance
	/// that grows with its share of the two teams' total stats (a third when they are equal).
	/// </summary>
	public static MatchResult GetMatchResult(FixtureMatch match)
	{
		int home = TeamPower(TournamentModel.FootballTeams[match.HomeTeamName]);
		int away = TeamPower(TournamentModel.FootballTeams[match.AwayTeamName]);
		float homeShare = (float)home / (home + away);
		return new MatchResult(Goals(homeShare), Goals(1f - homeShare));
	}

	private static int TeamPower(Team team)
	{
		return team.TeamStrength + team.TeamSpeed + team.TeamSkill;
	}

	private static int Goals(float share)
	{
		int goals = 0;
		for (int i = 0; i < SimulatedAttempts; i++) {
			if (Random.value < share * 2f / 3f) {
				goals++;
			}
		}
		return goals;
	}
}
