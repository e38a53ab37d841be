/*
 * Plays matches in the host's Match scene. MatchSceneTest subscribes to static match events, so
 * each mini-game start is recorded and answered at once with the next queued outcome, success when
 * the queue is empty, and each change of action state is logged as a move. Play starts the intro
 * and steps frames, starting each training intro that appears, until the result window shows or
 * 400 seconds of frame time pass. The tests then check scores, counters, player records, the
 * league table and round, mission progress, boot use, the clock's text and cup extra time; some
 * call MatchController and RoundController directly or force a state through debugState.
 */
using System.Collections.Generic;
using System.Linq;
using com.kleberswf.lib.core;
using Soccer.Tournament;
using SSBall;
using UnityEngine;
using UnityEngine.SceneManagement;
using Soccer.utils;
using Xunit;

namespace Soccer.Tests
{
    /// <summary>
    /// Matches in the host's Match scene; the test plays the mini-games, each ending with the next
    /// scripted result (success when none is left).
    /// </summary>
    public abstract class MatchSceneTest : GameTest
    {
        /// <summary>
        /// The live player; the match updates its records, which tests read afterwards.
        /// </summary>
        protected readonly Player player;
        /// <summary>
        /// Outcomes handed out in order, one for each mini-game; when empty, every later mini-game
        /// succeeds.
        /// </summary>
        protected readonly Queue<bool> miniGameResults = new Queue<bool>();
        /// <summary>
        /// The state of each mini-game in the order they started, used to count shots and headers.
        /// </summary>
        protected readonly List<PlayerMatchState> miniGames = new List<PlayerMatchState>();
        /// <summary>The moves of the match, as (state, previous state, side with the ball).</summary>
        protected readonly List<(MatchActionType, MatchActionType, BallPosession)> moves = new List<(MatchActionType, MatchActionType, BallPosession)>();

        protected MatchSceneTest()
        {
            // Seed 11 makes the match's random choices repeat from run to run.
            Random.InitState(11);
            player = Singleton<GameManager>.Instance.player;
            player.CurrentTeamName = "Coral Bay FC";
            HostGame();
            // Subscribed here and removed in Dispose, so handlers on these static events never
            // reach a later test.
            MatchEventsManager.OnMatchMiniGameStart += OnMiniGame;
            MatchEventsManager.OnMatchActionStateChanged += OnMove;
        }

        public override void Dispose()
        {
            MatchEventsManager.OnMatchMiniGameStart -= OnMiniGame;
            MatchEventsManager.OnMatchActionStateChanged -= OnMove;
            // Unsubscribes first, then lets GameTest reset the game loop.
            base.Dispose();
        }

        private void OnMiniGame(PlayerMatchState state, object data)
        {
            miniGames.Add(state);
            // Finishes the mini-game inside its start event, so the match never waits for input;
            // Count == 0 short-circuits to a success before Dequeue could throw.
            MatchEventsManager.MatchMiniGameFinish(miniGameResults.Count == 0 || miniGameResults.Dequeue());
        }

        private void OnMove(MatchActionType next, MatchActionType previous, PlayerMatchState state, BallPosession side, bool delay, float min, float max)
        {
            moves.Add((next, previous, side));
        }

        protected static string Scene { get { return SceneManager.GetActiveScene().name; } }

        /// <summary>
        /// Returns null when no object of type T is loaded; Play uses that to tell the result
        /// window has not appeared.
        /// </summary>
        protected static T Find<T>() where T : Object { return Object.FindObjectOfType<T>(); }

        /// <summary>
        /// Loads the scene, turns the event view off before the first frame, runs that frame and
        /// returns the MatchController, so tests can read counters or set debugState before Play.
        /// </summary>
        protected MatchController LoadMatch()
        {
            SceneManager.LoadScene("Match");
            Find<MatchEventView>().gameObject.SetActive(false);
            GameLoop.Frame();
            return Find<MatchController>();
        }

        /// <summary>Plays the match as the player does, up to its result window.</summary>
        protected void Play()
        {
            Find<UIMatchIntro>().StartMatch();
            // t grows by the frame time, so 400 is seconds of frames; a match that never reaches
            // its result stops here and fails the assert below.
            for (float t = 0; t < 400f && Find<UIMatchResult>() == null; t += GameLoop.FrameTime)
            {
                GameLoop.Frame();
                UITrainingIntro intro = Find<UITrainingIntro>();
                // A training intro waits to be started; starting it raises the mini-game event
                // that OnMiniGame answers.
                if (intro != null) intro.StartMiniGame();
            }
            Assert.NotNull(Find<UIMatchResult>());
        }
    }

    public class MatchTests : MatchSceneTest
    {
        [Fact]
        public void AMatchIsPlayedFromKickoffToItsResultInTheLeague()
        {
            TournamentController.GetPreMatchData(player.CurrentTeamName);
            FixtureMatch fixture = TournamentModel.GetCurrentMatch();
            string score = null;
            System.Action<string> onScore = s => score = s;
            MatchEventsManager.OnUpdateMatchScore += onScore;
            MatchController match = LoadMatch();
            Play();
            MatchEventsManager.OnUpdateMatchScore -= onScore;

            // With no outcomes queued every mini-game succeeds, so each shot or header is a player
            // goal.
            int playerGoals = miniGames.Count(s => s == PlayerMatchState.Shoot || s == PlayerMatchState.Head);
            Assert.True(fixture.isMatchPlayed);
            Assert.Equal(fixture.HomeScore + " - " + fixture.AwayScore, score);
            // Coral Bay FC is expected to be the away side here, so its goals, the player's
            // included, are the away score.
            Assert.True(fixture.AwayScore >= playerGoals);
            Assert.Equal(playerGoals, player.records[Player.RECORDS_SHOOT_SUCCESS] + player.records[Player.RECORDS_HEADING_SUCCESS]);
            Assert.Equal(miniGames.Count, match.total_chance);
            Assert.Equal(1, player.records[Player.RECORDS_MATCH_PLAYED]);
            Team team = TournamentController.GetTournamentTable("Division C").Single(t => t.TeamName == "Coral Bay FC");
            Assert.Equal(1, team.TotalPlay);
            Assert.Equal(fixture.AwayScore, team.TotalGoal);
            // The rest of the week was played out and the league moved on.
            Assert.Equal(2, TournamentController.GetTournamentByName("Division C").CurrentRound);
            // The league match must also clear main mission 1.
            Assert.Equal(1, MissionManager.CurrentMainMission.Data.id);
            Assert.True(MissionManager.CurrentMainMission.IsClear());
        }

        [Fact]
        public void MissedChancesScoreNothingForThePlayer()
        {
            // Fifty failures are queued; the test expects the match to end before they run out, so
            // no chance succeeds.
            for (int i = 0; i < 50; i++) miniGameResults.Enqueue(false);
            TournamentController.GetPreMatchData(player.CurrentTeamName);
            MatchController match = LoadMatch();
            Play();

            Assert.True(match.total_chance > 0);
            Assert.Equal(0, match.matchprfrm_str + match.matchprfrm_spd + match.matchprfrm_skl);
            Assert.Equal(0, player.records[Player.RECORDS_SHOOT_SUCCESS] + player.records[Player.RECORDS_HEADING_SUCCESS]);
        }

        [Fact]
        public void ChancesAndSuccessesCountByTheStatTheyTest()
        {
            TournamentController.GetPreMatchData(player.CurrentTeamName);
            MatchController match = LoadMatch();
            // Six chances, two testing each stat; the three successes then fall one in each, with
            // the shot adding a goal, the pass a pass and the mark a marking record.
            foreach (PlayerMatchState state in new[] { PlayerMatchState.Dribble, PlayerMatchState.Mark, PlayerMatchState.Pass, PlayerMatchState.Head, PlayerMatchState.Shoot, PlayerMatchState.Tackle })
                match.OnGetChance(state);
            match.OnChanceSuccess(PlayerMatchState.Mark);
            match.OnChanceSuccess(PlayerMatchState.Pass);
            match.OnChanceSuccess(PlayerMatchState.Shoot);

            Assert.Equal(new[] { 6, 2, 2, 2 }, new[] { match.total_chance, match.matchchnce_str, match.matchchnce_spd, match.matchchnce_skl });
            Assert.Equal(new[] { 1, 1, 1 }, new[] { match.matchprfrm_str, match.matchprfrm_spd, match.matchprfrm_skl });
            Assert.Equal(1, match.matchone_goal);
            Assert.Equal(1, match.matchone_pass);
            Assert.Equal(1, player.records[Player.RECORDS_MARKING_SUCCESS]);
        }

        [Fact]
        public void BootsWeighThePlayerForTheBallAndAreUsedUpByTheMatch()
        {
            Booster boots = (Booster)ItemDataManager.Instance.GetItem("boot_002");
            // Five uses are set; the match must use exactly one, leaving 4.
            SaveManager.SetItemDuration(boots.id, 5);
            Singleton<GameManager>.Instance.Equip(boots);
            TournamentController.GetPreMatchData(player.CurrentTeamName);
            LoadMatch();
            Find<UIMatchIntro>().StartMatch();
            GameLoop.Run(3f);

            // Read by reflection from MatchFormula's static list of (name, weight) pairs; three
            // seconds in, the player's weight must be his three base stats plus 5 from the boots.
            var weights = (List<KeyValuePair<string, int>>)typeof(MatchFormula).GetField("_posessionObjects", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
            Assert.Equal(player.BaseStrength + player.BaseSpeed + 5 + player.BaseSkill, weights.Single(w => w.Key == player.PlayerName).Value);

            // Plays on as Play does, without its final assert.
            for (float t = 0; t < 400f && Find<UIMatchResult>() == null; t += GameLoop.FrameTime)
            {
                GameLoop.Frame();
                Find<UITrainingIntro>()?.StartMiniGame();
            }
            Assert.Equal(5 - 1, SaveManager.GetItemDuration(boots.id));
        }

        [Fact]
        public void AFailedDefenceLetsTheOpponentAttack()
        {
            // Every mini-game fails and debugState forces defence, so each lost tackle should hand
            // the ball over.
            for (int i = 0; i < 50; i++) miniGameResults.Enqueue(false);
            TournamentController.GetPreMatchData(player.CurrentTeamName);
            MatchController match = LoadMatch();
            match.debugState = PlayerMatchState.Tackle;
            Play();

            // A failed defence must lead to the opponent's Finishing move, and no move out of
            // Defense may go to another side.
            BallPosession opponent = SoccerGameUtils.OpponentSide(match);
            Assert.Contains((MatchActionType.Finishing, MatchActionType.Defense, opponent), moves);
            Assert.DoesNotContain(moves, m => m.Item2 == MatchActionType.Defense && m.Item3 != opponent);
        }

        [Fact]
        public void TeamMatesScoreFromThePlayersPassesForAnAssist()
        {
            TournamentController.GetPreMatchData(player.CurrentTeamName);
            MatchController match = LoadMatch();
            // Forcing passes, all successful, must give the team goals and between one assist and
            // the team's goal count, each also kept in the records.
            match.debugState = PlayerMatchState.Pass;
            Play();

            FixtureMatch fixture = match.currentFixtures;
            int teamGoals = fixture.HomeTeamName == player.CurrentTeamName ? fixture.HomeScore : fixture.AwayScore;
            Assert.True(teamGoals > 0);
            Assert.InRange(match.matchone_asst, 1, teamGoals);
            Assert.Equal(match.matchone_asst, player.records[Player.RECORDS_ASSIST_SUCCESS]);
        }

        [Fact]
        public void APlayersGoalCountsForHisSide()
        {
            TournamentController.GetPreMatchData(player.CurrentTeamName);
            MatchController match = LoadMatch();
            // AddScore(Player) counts for the player's side: at home that gives 2-0, away 1-1.
            bool playerAway = match.currentFixtures.AwayTeamName == player.CurrentTeamName;

            match.AddScore(BallPosession.Player);
            match.AddScore(BallPosession.Home);

            Assert.Equal(playerAway ? 1 : 2, match.currentFixtures.HomeScore);
            Assert.Equal(playerAway ? 1 : 0, match.currentFixtures.AwayScore);
        }

        [Fact]
        public void OnlyADrawnCupMatchGoesToExtraTime()
        {
            // Uses this week's cup match with the player's team, or else the first one, and makes
            // the player the home side.
            TournamentModel.CurrentMatch = TournamentController.GetTournamentByName("Pro Association Cup").GetWeekMatch()
                .FirstOrDefault(m => m.HomeTeamName == player.CurrentTeamName || m.AwayTeamName == player.CurrentTeamName)
                ?? TournamentController.GetTournamentByName("Pro Association Cup").GetWeekMatch()[0];
            player.CurrentTeamName = TournamentModel.CurrentMatch.HomeTeamName;
            MatchController match = LoadMatch();
            RoundController round = Find<RoundController>();
            int exits = 0;
            System.Action onExit = () => exits++;
            MatchEventsManager.OnExitMatch += onExit;

            // Still in Play, leaving full time changes nothing: the state stays Play and no exit
            // is raised.
            round.OnExitFullTime();
            Assert.Equal(MatchState.Play, match.matchState);
            Assert.Equal(0, exits);

            match.matchState = MatchState.FullTime;
            // One goal to a side breaks the draw, so the exit at full time must fire once.
            match.currentFixtures.AddScore(true);
            round.OnExitFullTime();
            MatchEventsManager.OnExitMatch -= onExit;
            Assert.Equal(1, exits);
        }

        [Fact]
        public void TheClockShowsMinutesAndSecondsFromThePeriodsStart()
        {
            TournamentController.GetPreMatchData(player.CurrentTeamName);
            LoadMatch();
            List<string> times = new List<string>();
            // The list's Add method is the handler, so every time shown is kept in order.
            System.Action<string> onTime = times.Add;
            MatchEventsManager.OnSetMatchTime += onTime;
            Find<UIMatchIntro>().StartMatch();
            // Kick-off shows 00:00; SkipTime must bring the clock to 45:00 within a second.
            GameLoop.Run(2.1f);
            Assert.Equal("00:00", times.First());
            Find<RoundController>().SkipTime();
            GameLoop.Run(1f);
            Assert.Equal("45:00", times.Last());
            // After the break the second half starts from 45:00.
            int breakEnd = times.Count;
            GameLoop.Run(5f);
            MatchEventsManager.OnSetMatchTime -= onTime;

            Assert.Equal("45:00", times[breakEnd]);
            Assert.All(times, t => Assert.Matches(@"^\d\d:[0-5]\d$", t));
            // An ordinal compare works because every time matched the fixed two-digit mm:ss form,
            // so the clock must be past 45:00.
            Assert.True(string.CompareOrdinal(times.Last(), "45:00") > 0);
        }
    }
}
