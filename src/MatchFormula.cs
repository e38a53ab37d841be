using System.Collections.Generic;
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

	/// <summary>
	/// Whether a team's attack ends in a goal: likelier the stronger it is than the defending team
	/// (three in ten when they are equal).
	/// </summary>
	public static bool IsAttackScoring(string attackingTeam, string defendingTeam)
	{
		int attack = TeamPower(TournamentModel.FootballTeams[attackingTeam]);
		int defence = TeamPower(TournamentModel.FootballTeams[defendingTeam]);
		return Random.value < 0.6f * attack / (attack + defence);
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

	/// <summary>
	/// Who may win the ball in the running match, each with its weight: the two teams by their
	/// stats and the player by his own.
	/// </summary>
	private static readonly List<KeyValuePair<string, int>> _posessionObjects = new List<KeyValuePair<string, int>>();

	public static void ClearPosessionObject()
	{
		_posessionObjects.Clear();
	}

	public static void AddNewPosessionObject(FixtureMatch match, Player player)
	{
		_posessionObjects.Add(new KeyValuePair<string, int>(match.HomeTeamName, TeamPower(TournamentModel.FootballTeams[match.HomeTeamName])));
		_posessionObjects.Add(new KeyValuePair<string, int>(match.AwayTeamName, TeamPower(TournamentModel.FootballTeams[match.AwayTeamName])));
		PlayerStatsBoosts stats = player.StatsBoosts;
		_posessionObjects.Add(new KeyValuePair<string, int>(player.PlayerName, stats.GetModifiedStats(Stats.StatsType.Strength)
			+ stats.GetModifiedStats(Stats.StatsType.Speed) + stats.GetModifiedStats(Stats.StatsType.Skill)));
	}

	/// <summary>
	/// Draws who gets the ball next, each in proportion to its weight.
	/// </summary>
	public static string GetNextPosession()
	{
		int total = 0;
		foreach (KeyValuePair<string, int> posession in _posessionObjects) {
			total += posession.Value;
		}
		int pick = Random.Range(0, total);
		foreach (KeyValuePair<string, int> posession in _posessionObjects) {
			if (pick < posession.Value) {
				return posession.Key;
			}
			pick -= posession.Value;
		}
		return string.Empty;
	}

	/// <summary>
	/// The running match's result for the player's team.
	/// </summary>
	public static MatchResultState GetMatchStateResult()
	{
		FixtureMatch match = TournamentModel.GetCurrentMatch();
		bool isHome = match.HomeTeamName == GameManager.Instance.player.CurrentTeamName;
		int own = isHome ? match.HomeScore : match.AwayScore;
		int other = isHome ? match.AwayScore : match.HomeScore;
		return own > other ? MatchResultState.Win : own == other ? MatchResultState.Draw : MatchResultState.Lose;
	}

	/// <summary>
	/// The player's match rating out of 10: 5 to start, up to 3 more for the share of chances taken,
	/// one per goal and half per assist (the result that its callers pass does not count). For
	/// example 4 of 5 chances, 1 goal and 1 assist give 8.9.
	/// </summary>
	public static float GetMatchRating(int totalChance, int successChance, int assist, int goal, MatchResultState result)
	{
		float rating = 5f + (totalChance > 0 ? 3f * successChance / totalChance : 0f) + goal + 0.5f * assist;
		return Mathf.Clamp(Mathf.RoundToInt(rating * 10f) / 10f, 0f, 10f);
	}
}
