using System.Linq;
using com.kleberswf.lib.core;
using Soccer.Tournament;

namespace Soccer.utils
{
	/// <summary>
	/// The player's side in a fixture, and the teams' strength.
	/// </summary>
	public static class SoccerGameUtils
	{
		private static string PlayerTeam
		{
			get { return Singleton<GameManager>.Instance.player.CurrentTeamName; }
		}

		/// <summary>
		/// "Home" when the player's team plays at home, else "Away", as BallPosession names them.
		/// </summary>
		public static string PlayerIsHomeOrAway(string homeTeamName, string awayTeamName)
		{
			return homeTeamName == PlayerTeam ? BallPosession.Home.ToString() : BallPosession.Away.ToString();
		}

		public static BallPosession OpponentSide(MatchController matchController)
		{
			FixtureMatch match = matchController.currentFixtures;
			return PlayerIsHomeOrAway(match.HomeTeamName, match.AwayTeamName) == BallPosession.Home.ToString() ? BallPosession.Away : BallPosession.Home;
		}

		public static Team GetOpponentTeam(string homeTeamName, string awayTeamName)
		{
			return TournamentData.GetTeamData(homeTeamName == PlayerTeam ? awayTeamName : homeTeamName);
		}

		/// <summary>
		/// The team's stats as a share of the strongest team's, from 0 to 1.
		/// </summary>
		public static float GetTeamOverallRatingPercentage(string teamName)
		{
			int best = TournamentModel.FootballTeams.Values.Max(team => Total(team));
			return (float)Total(TournamentData.GetTeamData(teamName)) / best;
		}

		private static int Total(Team team)
		{
			return team.TeamStrength + team.TeamSpeed + team.TeamSkill;
		}
	}
}
