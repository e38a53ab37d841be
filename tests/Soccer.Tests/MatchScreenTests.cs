/*
 * Checks the screens of the Match scene: the intro's teams, league name, stars and sprite, the
 * progression clock and commentary, the result window's count-up and pay, the week's results and
 * the road back to the menu, and the prematch window built on its own. Each test picks a fixture
 * through TournamentController, reads it as the current match before loading the scene, and plays
 * through MatchSceneTest, where no queued outcomes means every mini-game succeeds. Checks read
 * labels on named objects, so a renamed object breaks them.
 */
using System.Linq;
using Soccer.Tournament;
using UnityEngine;
using Xunit;

namespace Soccer.Tests
{
    public class MatchScreenTests : MatchSceneTest
    {
        /// <summary>
        /// Throws when the name is not found, so it is only for labels that must exist.
        /// </summary>
        private static UILabel Label(string name) { return GameObject.Find(name).GetComponent<UILabel>(); }

        [Fact]
        public void TheIntroShowsBothTeamsAndTheCompetition()
        {
            TournamentController.GetPreMatchData(player.CurrentTeamName);
            // Read after GetPreMatchData and before LoadMatch, so the screens are compared with
            // the match the scene plays.
            FixtureMatch fixture = TournamentModel.GetCurrentMatch();
            LoadMatch();
            GameLoop.Frame();

            Assert.Equal(fixture.HomeTeamName, GameObject.Find("_uiTeam1").GetComponent<UIMatchIntroTeam>().labelTeamName.text);
            Assert.Equal(fixture.AwayTeamName, GameObject.Find("_uiTeam2").GetComponent<UIMatchIntroTeam>().labelTeamName.text);
            Assert.Equal("Division C", Label("_labelLeagueName").text);
            // Team 1's stars must fill one fifth, compared to three decimals.
            Assert.Equal(0.2f, GameObject.Find("_uiTeam1").GetComponent<UIMatchIntroTeam>().stars.fillAmount, 3);
            Assert.Equal("league/Division_C", GameObject.Find("_spriteLeague").GetComponent<UISprite>().spriteName);
        }

        [Fact]
        public void TheProgressionShowsTheClockAndTheCommentary()
        {
            TournamentController.GetPreMatchData(player.CurrentTeamName);
            FixtureMatch fixture = TournamentModel.GetCurrentMatch();
            LoadMatch();
            // Starting the intro and running 2.1 seconds reaches kick-off: the clock still reads
            // 00:00 and the first report is the kick-off line; three more seconds must move the
            // clock on.
            Find<UIMatchIntro>().StartMatch();
            GameLoop.Run(2.1f);

            UIMatchReport[] reports = Find<UIMatchProgression>().GetComponentsInChildren<UIMatchReport>();
            Assert.Equal("00:00", Label("_labelMatchTime").text);
            Assert.Equal("Kick-off! " + fixture.HomeTeamName + " against " + fixture.AwayTeamName + " is under way.", reports[0].labelDetails.text);
            Assert.Equal(MatchReportView.ReportType.MatchTime, reports[0].reportType);
            GameLoop.Run(3f);
            Assert.NotEqual("00:00", Label("_labelMatchTime").text);
        }

        [Fact]
        public void TheResultCountsUpPaysByLeagueAndResultThenShowsTheWeek()
        {
            TournamentController.GetPreMatchData(player.CurrentTeamName);
            FixtureMatch fixture = TournamentModel.GetCurrentMatch();
            LoadMatch();
            Play();
            MatchController match = Find<MatchController>();
            UIMatchResult result = Find<UIMatchResult>();
            // Taken once the result window is up and before any tap, so the differences are this
            // match's pay and mood.
            int money = player.Money, mood = player.Mood;
            // Lets the goals count up to the player's goal total.
            GameLoop.Run(2.5f);
            Assert.Equal(match.matchone_goal.ToString(), Label("_labelGoals").text);

            result.Tap();
            GameLoop.Run(3f);
            // A win in Division C: (750 + 150) for the match, 100 a goal, 50 an assist, and 200 as
            // man of the match for a rating of 7 or more.
            int successes = match.matchprfrm_str + match.matchprfrm_spd + match.matchprfrm_skl;
            // The rating is worked out from the same counters the match kept; e.g. with one goal,
            // no assist and a rating of 7.5 the pay is 900 + 100 + 0 + 200 = 1200.
            float rating = MatchFormula.GetMatchRating(match.total_chance, successes, match.matchone_asst, match.matchone_goal, MatchResultState.None);
            Assert.Equal(MatchResultState.Win, MatchFormula.GetMatchStateResult());
            int expected = 900 + 100 * match.matchone_goal + 50 * match.matchone_asst + (rating >= 7f ? 200 : 0);
            Assert.Equal(expected, player.Money - money);
            Assert.Equal(expected.ToString(), Label("_labelTotal").text);
            // Mood may rise by up to 15 and must not fall.
            Assert.InRange(player.Mood - mood, 0, 15);
            Assert.Equal(rating >= 7f ? 1 : 0, player.records[Player.RECORDS_MAN_OF_THE_MATCH]);

            // The second tap shows the week: three matchups, one holding the fixture's "home-away"
            // score beside its home team.
            result.Tap();
            GameLoop.Run(1f);
            Assert.True(GameObject.Find("container").activeSelf);
            UIMatchup[] rows = Object.FindObjectsOfType<UIMatchup>();
            Assert.Equal(3, rows.Length);
            Assert.Contains(rows, r => r.labelScore.text == fixture.HomeScore + "-" + fixture.AwayScore && r.labelTeamName1.text == fixture.HomeTeamName);

            // Its continue button leads back to the menu, which shows and saves the match's money.
            GameObject.Find("Continue").GetComponent<UIButton>().OnClick();
            GameLoop.Run(0.5f);
            Assert.Equal("MainMenu", Scene);
            Assert.Equal(player.Money, zentemex.binding.ContextUtils.GetContext<binding.contexts.PlayerStatsGuiContext>(GameObject.Find("Stats")).Money);
            // Taken before Restart so the saved record can be compared with the live one.
            int played = player.records["Match Played"];
            Restart();
            Assert.Equal(money + expected, SaveManager.Player.Money);
            Assert.Equal(played, SaveManager.Player.records["Match Played"]);
        }

        [Fact]
        public void AnExhibitionReturnsToTheMainMenu()
        {
            TournamentController.GetExhibitionMatch(player.CurrentTeamName);
            // Counts Division C matches already played before the exhibition, to show afterwards
            // that it marked none.
            int played = TournamentController.GetTournamentByName("Division C").GetAllMatch().Values.Sum(w => w.Count(m => m.isMatchPlayed));
            LoadMatch();
            Play();
            // Taps the result up to three times, each after 3 seconds, stopping once the scene has
            // left Match.
            for (int i = 0; i < 3 && Scene == "Match"; i++) { GameLoop.Run(3f); Find<UIMatchResult>().Tap(); }
            GameLoop.Frame();

            Assert.Equal("MainMenu", Scene);
            Assert.Equal(played, TournamentController.GetTournamentByName("Division C").GetAllMatch().Values.Sum(w => w.Count(m => m.isMatchPlayed)));
        }

        [Fact]
        public void ThePrematchWindowListsTheNextWeek()
        {
            GameObject root = new GameObject("Prematch");
            root.SetActive(false);
            // Added while the object is inactive, so Unity holds back the window's Awake until
            // SetActive(true), after its matchup prefab has been hidden.
            UIPrematchWindow window = root.AddComponent<UIPrematchWindow>();
            window.UiMatchupPrefab.gameObject.SetActive(false);
            root.SetActive(true);
            window.Show();

            // Shown outside the Match scene, the window must list three matchups with exactly one
            // framed in yellow and its start button enabled.
            Assert.True(window.buttonStart.isEnabled);
            Assert.Equal("Division C", window.labelLeagueName.text);
            UIMatchup[] rows = Object.FindObjectsOfType<UIMatchup>();
            Assert.Equal(3, rows.Length);
            Assert.Single(rows, r => r.yellowFrame.gameObject.activeSelf);
            // The next match for the player's team must be the very object held as the current
            // match.
            Assert.Same(TournamentModel.GetCurrentMatch(), TournamentController.GetTeamNextMatchInfo(player.CurrentTeamName));
        }
    }
}
