/*
 * Drives the launch flow from the Splash scene through the permission and language prompts to the
 * Login title, and on into character creation and the first match. It checks scene names, saved
 * preferences and player state at each step. RunUntil steps the game loop frame by frame against a
 * time limit, and LaunchToTitle builds on it. The FirstRunFlag PlayerPrefs key decides whether a
 * launch takes the first-run path with prompts or the returning path without them.
 */
using com.kleberswf.lib.core;
using Soccer.Localization;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Soccer.Tests
{
    public class StartTests : GameTest
    {
        /// <summary>
        /// The constructor runs before each fact, so the scenes are registered before any test
        /// calls LoadScene.
        /// </summary>
        public StartTests()
        {
            Host.Scenes.Register();
        }

        /// <summary>
        /// Reads the active scene's name afresh on each use, so checks made after frames see scene
        /// switches.
        /// </summary>
        private static string Scene { get { return SceneManager.GetActiveScene().name; } }

        /// <summary>
        /// Returns a live object of the type, or null if there is none; the tests expect exactly
        /// one instance.
        /// </summary>
        private static T Find<T>() where T : Object { return Object.FindObjectOfType<T>(); }

        /// <summary>Runs frames until the scene is loaded, for at most the given seconds.</summary>
        private static void RunUntil(string scene, float seconds)
        {
            // Stops as soon as the scene matches, or once the summed frame time reaches the limit.
            for (float t = 0; Scene != scene && t < seconds; t += GameLoop.FrameTime) GameLoop.Frame();
            // If the limit ran out first, the failure reports the scene that was actually reached.
            Assert.Equal(scene, Scene);
        }

        private static void LaunchToTitle()
        {
            SceneManager.LoadScene("Splash");
            RunUntil("Login", 4f);
            // The extra frame after reaching Login matters: TitleTapWaitsForTheGame shows that a
            // tap made before this frame leaves the scene on Login.
            GameLoop.Frame();
        }

        [Fact]
        public void FirstLaunchAsksPermissionAndLanguageThenOpensTheTitle()
        {
            SceneManager.LoadScene("Splash");
            // On a first launch the permission window is up after three seconds.
            GameLoop.Run(3f);
            Assert.NotNull(GameObject.Find("permissionWindowGameObject"));

            SplashController splash = Find<SplashController>();
            // NextPrompt closes the permission window and moves on to the language choice.
            splash.NextPrompt();
            Assert.Null(GameObject.Find("permissionWindowGameObject"));
            // Turning on the Indonesian toggle updates the saved language at once, before anything
            // is confirmed.
            GameObject.Find("Indonesian").GetComponent<UIToggle>().value = true;
            Assert.Equal(SoccerLocalizationController.Language.Indonesian, SaveManager.LocalizationLanguage);
            // The flag stays absent until the language is confirmed, and ConfirmLanguage then sets
            // it to 1.
            Assert.False(PlayerPrefs.HasKey("FirstRunFlag"));
            splash.ConfirmLanguage();
            Assert.Equal(1, PlayerPrefs.GetInt("FirstRunFlag"));
            // Together with the next step, this bounds the switch to Login to between 2.4 and 2.6
            // seconds after confirming.
            GameLoop.Run(2.4f);
            Assert.Equal("Splash", Scene);
            GameLoop.Run(0.2f);
            Assert.Equal("Login", Scene);
        }

        [Fact]
        public void SecondLaunchSkipsThePromptsAndKeepsTheLanguage()
        {
            // A set flag and a saved language stand for a returning player. The live language is
            // forced to English so the next check shows Splash applying the saved one within a
            // single frame.
            PlayerPrefs.SetInt("FirstRunFlag", 1);
            SaveManager.LocalizationLanguage = SoccerLocalizationController.Language.Indonesian;
            I2.Loc.LocalizationManager.CurrentLanguage = "English";

            SceneManager.LoadScene("Splash");
            GameLoop.Frame();
            Assert.Equal("Indonesian", I2.Loc.LocalizationManager.CurrentLanguage);
            GameLoop.Run(3f);
            Assert.Null(GameObject.Find("permissionWindowGameObject"));
            Assert.Null(GameObject.Find("_localizationPanel"));
            // A returning launch reaches Login within 3.6 seconds and shows neither prompt.
            GameLoop.Run(0.6f);
            Assert.Equal("Login", Scene);
        }

        [Fact]
        public void TitleTapWaitsForTheGameThenOpensCreationForANewCareer()
        {
            PlayerPrefs.SetInt("FirstRunFlag", 1);
            SceneManager.LoadScene("Splash");
            RunUntil("Login", 4f);
            SplashView title = Find<SplashView>();
            // This tap comes before GameManager reports init, so the scene stays on Login. One
            // frame later init is done and the same tap opens CharacterCreation.
            title.OnClick();
            Assert.Equal("Login", Scene);

            GameLoop.Frame();
            Assert.True(Singleton<GameManager>.Instance.IsInit);
            title.OnClick();
            Assert.Equal("CharacterCreation", Scene);
        }

        [Fact]
        public void CreationSavesThePlayerWithItsDefaultItemsAndStartsTheTutorialMatch()
        {
            PlayerPrefs.SetInt("FirstRunFlag", 1);
            LaunchToTitle();
            Find<SplashView>().OnClick();
            GameLoop.Frame();
            // The name is typed in lowercase, and the saved player name is later asserted as
            // "LEO".
            GameObject.Find("NameInput").GetComponent<UIInput>().value = "leo";
            Find<CharacterCreation>().OnNameSubmit();

            Assert.Equal("Match", Scene);
            // Restart runs before the player is read, so the assertions check what was kept across
            // it.
            Restart();
            Player player = Singleton<GameManager>.Instance.player;
            Assert.Equal("LEO", player.PlayerName);
            Assert.Equal("Coral Bay FC", player.CurrentTeamName);
            Assert.Equal(5000, player.Money);
            Assert.Equal(Player.MaxMood, player.Mood);
            // The hair and boots equipped by default must also be owned items in the save.
            foreach (Item.Category category in new[] { Item.Category.Hair, Item.Category.Boots })
                Assert.True(SaveManager.HasItem(player.Equipment.GetItem(category).id));
        }
    }
}
