/*
 * Exercises the tournament layer on the world that GameManager's init builds. It covers league and
 * cup fixtures, weekly simulation, table order, season end with promotion and relegation, team
 * offers, and saving across a restart. The constructor seeds Unity's random generator with 7, so
 * simulated scores and the orders that follow from them are the same on every run. PlayUntil works
 * through the world's weeks in TournamentController, simulating each group by its owner's name. It
 * stops when a week holds the given Division C round or when no week is left, and PlaySeason
 * passes round 0 to run everything.
 */
using System.Collections.Generic;
using System.Linq;
using com.kleberswf.lib.core;
using Soccer.Tournament;
using Xunit;

namespace Soccer.Tests
{
    public class TournamentTests : GameTest
    {
        public TournamentTests()
        {
            // The fixed seed makes results, table orders and offers repeatable, which the
            // exact-value assertions below depend on.
            UnityEngine.Random.InitState(7);
            // GameManager's init builds the world.
            Assert.True(Singleton<GameManager>.Instance.IsInit);
        }

        /// <summary>
        /// Resolves a tournament by name; the qualified type name is needed because
        /// Soccer.Tournament is also a namespace.
        /// </summary>
        private static Soccer.Tournament.Tournament Get(string name) { return TournamentController.GetTournamentByName(name); }

        /// <summary>Plays out every remaining match of the world, week by week.</summary>
        private static void PlaySeason()
        {
            // Division C's rounds run from 1, so no week stops this.
            PlayUntil(0);
        }

        /// <summary>Plays out the world's weeks before the given round of Division C.</summary>
        private static void PlayUntil(int round)
        {
            // A week is a list of groups, one per tournament, and each group's first match gives
            // its owner and round.
            List<List<FixtureMatch>> week;
            // The week is fetched again on each pass. The target week itself is left unplayed,
            // because the check runs before any group of that week is simulated.
            while ((week = TournamentController.GetWeekWorldMatch()).Count > 0 && !week.Any(g => g[0].MatchOwner == "Division C" && g[0].MatchRound == round))
                foreach (List<FixtureMatch> group in week)
                    TournamentController.SimulateWeekGame(group[0].MatchOwner);
        }

        [Fact]
        public void EachLeagueGetsADoubleRoundRobin()
        {
            // Division C has six teams: three matches a week covering six distinct teams means
            // every team plays every week.
            var league = Get("Division C");
            Dictionary<int, List<FixtureMatch>> weeks = league.GetAllMatch();

            // Weeks are keyed 1 to 10, because a double round robin of six teams needs 2 × 5
            // rounds.
            Assert.Equal(Enumerable.Range(1, 10), weeks.Keys.OrderBy(k => k));
            foreach (List<FixtureMatch> week in weeks.Values)
            {
                Assert.Equal(3, week.Count);
                Assert.Equal(6, week.SelectMany(m => new[] { m.HomeTeamName, m.AwayTeamName }).Distinct().Count());
            }
            List<FixtureMatch> all = weeks.Values.SelectMany(w => w).ToList();
            // 30 distinct ordered home-away pairs is 6 × 5, so each pair meets once at each
            // ground.
            Assert.Equal(30, all.Select(m => m.HomeTeamName + "-" + m.AwayTeamName).Distinct().Count());
            // The team's own match list holds exactly its ten league fixtures.
            Assert.Equal(10, TournamentController.GetTeamData("Coral Bay FC").Matches.Count(m => m.MatchOwner == "Division C"));
        }

        [Fact]
        public void AWeekIsPlayedOutAndTheTableIsSorted()
        {
            // Simulating by name returns the matches of the week just played.
            List<FixtureMatch> week = TournamentController.SimulateWeekGame("Division B");

            Assert.All(week, m => Assert.True(m.isMatchPlayed));
            // One played week moves the round from 1 to 2.
            Assert.Equal(2, Get("Division B").CurrentRound);
            List<Team> table = TournamentController.GetTournamentData("Division B").Table;
            // Three matches give six team appearances, so TotalPlay summed over the table is 6.
            Assert.Equal(6, table.Sum(t => t.TotalPlay));
            // The order kept here is points descending, with ties broken by wins descending.
            for (int i = 1; i < table.Count; i++)
                Assert.True(table[i - 1].GetTeamPoint() > table[i].GetTeamPoint()
                    || table[i - 1].GetTeamPoint() == table[i].GetTeamPoint() && table[i - 1].TotalWin >= table[i].TotalWin);
            // Ranks are zero-based, so the first team in the table has rank 0.
            Assert.Equal(0, TournamentController.GetTeamRankInLeague(table[0].TeamName));
            // An unknown team name gives null stats rather than throwing.
            Assert.Null(TournamentController.GetTeamStats("Nowhere FC"));
        }

        [Fact]
        public void AHomeMatchPlayedEarlyIsNotNextNorPlayedAgain()
        {
            // Play stops just before week 9. One match of that week is played directly, and
            // SimulateNonTargetTeamMatch plays the rest of the week for the other teams, so the
            // whole round ends up played.
            PlayUntil(9);
            FixtureMatch played = Get("Division C").GetAllMatch()[9][1];
            TournamentController.DoGameSimulation(played);
            TournamentController.SimulateNonTargetTeamMatch(played.HomeTeamName);
            Assert.All(Get("Division C").GetAllMatch()[9], m => Assert.True(m.isMatchPlayed));

            PlayUntil(10);
            // This round-10 match is simulated on its own, before its week runs.
            FixtureMatch early = Get("Division C").GetAllMatch()[10][1];
            TournamentController.DoGameSimulation(early);
            string score = early.HomeScore + "-" + early.AwayScore;

            // With its last fixture already played, the home team has no next match.
            Assert.Null(TournamentController.GetTeamNextMatchInfo(early.HomeTeamName));
            // Its season is over, so the rest of the world is played out, this match once.
            Assert.False(TournamentController.isTeamStillHaveMatch(early.HomeTeamName));
            Assert.Empty(TournamentController.GetWeekWorldMatch());
            // An unchanged score shows the match was not simulated a second time.
            Assert.Equal(score, early.HomeScore + "-" + early.AwayScore);
            // Exactly ten plays means the early match was counted once in the table.
            Assert.Equal(10, TournamentController.GetTournamentTable("Division C").Single(t => t.TeamName == early.HomeTeamName).TotalPlay);
        }

        [Fact]
        public void ALeagueOfFiveMeetsEachTeamOnceAtHomeAndOnceAway()
        {
            // With an odd count of five teams, one team rests each week, which is why every week
            // holds two matches.
            League league = new League();
            league.SetTournamentParticipants(Enumerable.Range(0, 5).Select(i => new Team { TeamName = "Team " + i }).ToList());
            league.GenerateFixture();

            List<FixtureMatch> all = league.GetAllMatch().Values.SelectMany(w => w).ToList();
            // 20 is 5 × 4 ordered pairs, so each pair meets once at each ground.
            Assert.Equal(20, all.Select(m => m.HomeTeamName + "-" + m.AwayTeamName).Distinct().Count());
            Assert.All(league.GetAllMatch().Values, week => Assert.Equal(2, week.Count));
        }

        [Fact]
        public void CupsKnockTeamsOutUntilOneWins()
        {
            // The cup starts with four teams; one week leaves two teams and a single final.
            var cup = Get("Pro Association Cup");
            Assert.Equal(4, cup.TournamentParticipants.Count);
            Assert.Equal(4, cup.CurrentRound);

            TournamentController.SimulateWeekGame(cup);
            Assert.Equal(2, cup.GetEligibleParticipants().Count);
            Assert.Equal(8, cup.CurrentRound);
            Assert.Single(cup.GetWeekMatch());

            TournamentController.SimulateWeekGame(cup);
            // After the final the cup is ended, and its one remaining team has Winning status.
            Assert.True(cup.IsEnded());
            Team winner = cup.GetEligibleParticipants().Single();
            Assert.Equal(TournamentParticipantStatus.Winning, cup.CheckParticipantsStatus(winner.TeamName));
        }

        [Fact]
        public void SeasonEndPromotesRelegatesAndStartsANewSeason()
        {
            // The phase turns from Start to End only once every week has been played.
            Assert.Equal(SeasonPhase.Start, TournamentData.GetSeasonPhase());
            PlaySeason();
            Assert.Equal(SeasonPhase.End, TournamentData.GetSeasonPhase());
            // Every team's status is known at the end, and the winner is still to be announced.
            List<Team> table = Get("Division C").GetTeamsFromTable(0, 2);
            // Only the first-placed team is Winning; the second-placed team is already Failed.
            Assert.Equal(TournamentParticipantStatus.Failed, Get("Division C").CheckParticipantsStatus(table[1].TeamName));
            Assert.Equal(TournamentParticipantStatus.Winning, Get("Division C").CheckParticipantsStatus(table[0].TeamName));
            Assert.Same(table[0], TournamentController.GetTournamentWinner("Division C").TournamentWinner);
            List<string> topC = Get("Division C").GetTeamsFromTable(0, 3).Select(t => t.TeamName).ToList();
            List<string> bottomB = Get("Division B").GetTeamsFromTable(3, 3).Select(t => t.TeamName).ToList();
            List<string> topPremier = Get("Premier Division").GetTeamsFromTable(0, 3).Select(t => t.TeamName).ToList();

            // Division C's top three swap places with Division B's bottom three, while the Premier
            // Division's top three stay where they are.
            TournamentController.CheckTeamPromotion();

            Assert.All(topC, t => Assert.Equal("Division B", TournamentController.GetTeamCurrentLeague(t)));
            Assert.All(bottomB, t => Assert.Equal("Division C", TournamentController.GetTeamCurrentLeague(t)));
            Assert.All(topPremier, t => Assert.Equal("Premier Division", TournamentController.GetTeamCurrentLeague(t)));
            // Division C still has six participants after the swap.
            Assert.Equal(6, Get("Division C").TournamentParticipants.Count);

            List<Team> offers = null;
            // The handler is subscribed before StartNewSeason so it captures the offers that call
            // raises.
            TournamentController.OnGetTeamOfferEvent += o => offers = o;
            TournamentController.StartNewSeason();
            Assert.Equal(SeasonPhase.Start, TournamentData.GetSeasonPhase());
            // The new season resets play counts, rebuilds a ten-week fixture that includes the
            // promoted teams, and refills the cup to four teams.
            Assert.All(Get("Division B").TournamentParticipants, t => Assert.Equal(0, t.TotalPlay));
            Assert.Equal(10, Get("Division B").GetAllMatch().Count);
            Assert.Contains(Get("Division B").GetAllMatch().Values.SelectMany(w => w), m => m.HomeTeamName == topC[0]);
            Assert.Equal(4, Get("Pro Association Cup").GetEligibleParticipants().Count);
            Assert.NotNull(offers);
        }

        [Fact]
        public void TeamOffersComeFromClubsThePlayersRatingReaches()
        {
            Player player = new Player("LEO", 30, 24, 27, 0, 0, 100, 50, 8, "Coral Bay FC");

            List<Team> offers = TournamentController.GetTeamOffer(player);

            // A rating of 27 reaches clubs that ask for 27 or less; the best three come first.
            Assert.Equal(new[] { 27, 25, 25 }, offers.Select(t => t.MinRatingOffer));
            // A player built with lower numbers qualifies for only two offers.
            Assert.Equal(2, TournamentController.GetTeamOffer(new Player("NEW", 8, 8, 8, 0, 0, 100, 50, 8, "Coral Bay FC")).Count);
        }

        [Fact]
        public void TheWorldSurvivesARestart()
        {
            TournamentController.SimulateWeekGame("Division A");
            FixtureMatch next = TournamentController.GetExhibitionMatch("Coral Bay FC");
            List<string> table = TournamentController.GetTournamentTable("Division A").Select(t => t.TeamName + t.GetTeamPoint()).ToList();
            // Saving is explicit before Restart; the table, round and current match are then
            // compared with the values captured here.
            TournamentModel.SaveData();

            Restart();
            Assert.True(Singleton<GameManager>.Instance.IsInit);

            Assert.Equal(table, TournamentController.GetTournamentTable("Division A").Select(t => t.TeamName + t.GetTeamPoint()));
            Assert.Equal(2, Get("Division A").CurrentRound);
            Assert.Equal(next.AwayTeamName, TournamentModel.GetCurrentMatch().AwayTeamName);
            // The League Cup comes back as a Cup, so the tournament's type survives the save.
            Assert.IsType<Cup>(Get("League Cup"));
        }
        [Fact]
        public void FinishedFixtureCountsForBothTeamsFromTheirOwnSide()
        {
            FixtureMatch match = new FixtureMatch("League", 1, "Home FC", "Away FC");
            // Two home goals and one away goal make the score 2-1 to the home side.
            match.AddScore(true);
            match.AddScore(true);
            match.AddScore(false);
            match.FinishMatch();

            Team home = new Team { TeamName = "Home FC" };
            Team away = new Team { TeamName = "Away FC" };
            // Each team takes its own side's data: home gets 3 points and a goal difference of +1,
            // while away gets 0 points, one loss and two goals conceded.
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
