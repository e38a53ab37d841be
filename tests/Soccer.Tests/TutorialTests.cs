/*
 * Follows a new career from the title through character creation and both tutorial matches to a
 * normal exhibition match. It restarts between stages to check that the title resumes at the right
 * point. TitleTap sets the first-run flag, waits up to 4 seconds for Login, allows one more frame
 * and taps the title. PlayToTheMenu plays the match and then taps through up to three result
 * screens while the scene is still Match.
 */
using System.Linq;
using com.kleberswf.lib.core;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Soccer.Tests
{
    public class TutorialTests : MatchSceneTest
    {
        private static void TitleTap()
        {
            PlayerPrefs.SetInt("FirstRunFlag", 1);
            SceneManager.LoadScene("Splash");
            for (float t = 0; Scene != "Login" && t < 4f; t += GameLoop.FrameTime) GameLoop.Frame();
            GameLoop.Frame();
            Find<SplashView>().OnClick();
        }

        /// <summary>Plays the tutorial match from its intro, and taps through its result.</summary>
        private void PlayToTheMenu()
        {
            Find<MatchEventView>().gameObject.SetActive(false);
            GameLoop.Frame();
            Play();
            // Each tap comes after a three-second wait, and the loop ends early once the scene
            // changes.
            for (int i = 0; i < 3 && Scene == "Match"; i++) { GameLoop.Run(3f); Find<UIMatchResult>().Tap(); }
            GameLoop.Frame();
        }

        [Fact]
        public void ANewCareerPlaysBothTutorialMatchesThenTheMenu()
        {
            TitleTap();
            Assert.Equal("CharacterCreation", Scene);
            GameObject.Find("NameInput").GetComponent<UIInput>().value = "leo";
            Find<CharacterCreation>().OnNameSubmit();
            Assert.Equal("Match", Scene);
            Assert.Equal(MatchMode.Tutorial0, GameValues.matchMode);

            // The game closes during the match; the title leads back to it.
            Restart();
            TitleTap();
            Assert.Equal("Match", Scene);
            Assert.Equal(MatchMode.Tutorial0, GameValues.matchMode);
            Player player = Singleton<GameManager>.Instance.player;
            player.UpdateEnergy(-10);
            Assert.Equal(100, player.Energy);
            // One queued failure makes the first mini-game, the dribble, fail.
            miniGameResults.Enqueue(false);
            PlayToTheMenu();
            // The script: the dribble of step 1 (failed), a tackle, then the pass of step 7.
            Assert.Equal(new[] { PlayerMatchState.Dribble, PlayerMatchState.Tackle, PlayerMatchState.Pass }, miniGames.Take(3));
            Assert.Equal("MainMenu", Scene);
            // Cleared so the second tutorial's mini-games are checked from the start of the list.
            miniGames.Clear();

            Restart();
            TitleTap();
            Assert.Equal("Match", Scene);
            Assert.Equal(MatchMode.Tutorial1, GameValues.matchMode);
            PlayToTheMenu();
            Assert.Equal(new[] { PlayerMatchState.Mark, PlayerMatchState.Pass }, miniGames.Take(2));

            Restart();
            TitleTap();
            // Once both tutorials are done, the title opens the main menu directly.
            Assert.Equal("MainMenu", Scene);
            GameLoop.Run(0.5f);
            GameObject.Find("PlayExhibition").GetComponent<UIButton>().OnClick();
            GameObject.Find("StartExhibition").GetComponent<UIButton>().OnClick();
            Assert.Equal(MatchMode.Normal, GameValues.matchMode);
            // The energy reads 90 once the exhibition has started.
            Assert.Equal(90, Singleton<GameManager>.Instance.player.Energy);
        }
    }
}
