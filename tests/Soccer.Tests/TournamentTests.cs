using Soccer.Tournament;
using Xunit;

namespace Soccer.Tests
{
    public class TournamentTests
    {
        [Fact]
        public void FinishedFixtureCountsForBothTeamsFromTheirOwnSide()
        {
            FixtureMatch match = new FixtureMatch("League", 1, "Home FC", "Away FC");
            match.AddScore(true);
            match.AddScore(true);
            match.AddScore(false);
            match.FinishMatch();

            Team home = new Team { TeamName = "Home FC" };
            Team away = new Team { TeamName = "Away FC" };
            home.UpdateTeamStats(match.homeMatchData);
            away.UpdateTeamStats(match.awayMatchData);

            Assert.True(match.isMatchPlayed);
            Assert.Equal(3, home.GetTeamPoint());
            Assert.Equal(1, home.GetTeamGoalDifference());
            Assert.Equal(0, away.GetTeamPoint());
            Assert.Equal(1, away.TotalLose);
            Assert.Equal(2, away.TotalConceded);
        }
    }
}
