/*
 * Xunit tests that drive the host's MainMenu scene as a player would: they tap named buttons,
 * press Escape and let the game loop run for fixed spans, then check labels, data-binding
 * contexts, static events and saved values. MainMenuSceneTest, built on GameTest, seeds the random
 * generator, marks a character as created, names the player's team, hosts the game and loads the
 * scene, so each test begins on the same menu with the same player. Its helpers find objects by
 * name and reach their components or bound contexts. Some tests call Restart to close and reopen
 * the game, then read what SaveManager loaded back from the save. Within a test, each check
 * follows the run or frame that lets the scene react.
 */
using System.Collections.Generic;
using System.Linq;
using com.kleberswf.lib.core;
using kia.ui.notification;
using Soccer.binding.contexts;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Soccer.Tests
{
    /// <summary>The host's MainMenu scene, for a created character.</summary>
    public abstract class MainMenuSceneTest : GameTest
    {
        /// <summary>
        /// The live player from GameManager; tests compare its money, energy and team with what the
        /// menu shows.
        /// </summary>
        protected readonly Player player;

        /// <summary>
        /// The seed, the character flag and the team name are set before HostGame and LoadScene, so
        /// the menu builds for a created character with repeatable random choices; the half-second
        /// run lets the scene settle before a test starts.
        /// </summary>
        protected MainMenuSceneTest()
        {
            // Seed 9 makes any random choices in the menu repeat from run to run.
            Random.InitState(9);
            SaveManager.isCharacterCreated = true;
            player = Singleton<GameManager>.Instance.player;
            // The name the stats view is expected to show as TeamName.
            player.CurrentTeamName = "Coral Bay FC";
            HostGame();
            SceneManager.LoadScene("MainMenu");
            GameLoop.Run(0.5f);
        }

        /// <summary>
        /// Lets a test tell whether a play button moved on to Match or stayed on MainMenu.
        /// </summary>
        protected static string Scene { get { return SceneManager.GetActiveScene().name; } }

        /// <summary>
        /// Tests use a null result here to show that a window or dialog has gone.
        /// </summary>
        protected static GameObject Find(string name) { return GameObject.Find(name); }

        /// <summary>
        /// Throws when no object of that name is found, so it is only for objects the test expects
        /// to be there.
        /// </summary>
        protected static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

        /// <summary>A tap on the named button, then a moment.</summary>
        protected static void Click(string button, float wait = 0.5f)
        {
            // Calls the button's click handler directly, as a tap would, then runs the loop so
            // opened windows and moves can finish; the wait defaults to half a second.
            Find<UIButton>(button).OnClick();
            GameLoop.Run(wait);
        }

        /// <summary>
        /// Returns the data-binding context of type T held by the named object; T needs a public
        /// parameterless constructor, as the constraint demands.
        /// </summary>
        protected static T Context<T>(string name) where T : Slash.Unity.DataBind.Core.Data.Context, new()
        {
            return zentemex.binding.ContextUtils.GetContext<T>(Find(name));
        }
    }

    public class MainMenuTests : MainMenuSceneTest
    {
        [Fact]
        public void TheMusicChangesTrackBetweenVisits()
        {
            // The track id of the first visit; a second load must pick a different id, and it must
            // stay in 0 to 2.
            int played = GameValues.mainMenuBGMId;
            SceneManager.LoadScene("MainMenu");
            Assert.NotEqual(played, GameValues.mainMenuBGMId);
            Assert.InRange(GameValues.mainMenuBGMId, 0, 2);
        }

        [Fact]
        public void TheBackButtonAsksToQuitFromTheStartAndClosesTheOpenWindow()
        {
            // The first Escape on the bare menu opens the quit dialog; the second closes it, so
            // "Exit" is no longer found.
            Input.PressKey(KeyCode.Escape);
            GameLoop.Run(0.5f);
            Assert.Equal("Are you sure you want to quit?", Find<UILabel>("Sure").text);
            Input.PressKey(KeyCode.Escape);
            GameLoop.Run(0.5f);
            Assert.Null(Find("Exit"));

            // With the objectives window open the right panel sits at 2.25 screen widths, e.g.
            // 1800 on an 800-wide screen; Escape closes the window and brings the panel back to 0.
            Transform rightPanel = Find("_rightPanel").transform;
            Click("ObjectivesTab");
            Assert.True(Find<UIObjectiveWindow>("Objectives").gameObject.activeSelf);
            Assert.Equal(Screen.width * 2.25f, rightPanel.localPosition.x);
            Input.PressKey(KeyCode.Escape);
            GameLoop.Run(0.5f);
            Assert.Null(Find("Objectives"));
            Assert.Equal(0f, rightPanel.localPosition.x);
            // With nothing open, Escape again brings up the quit dialog, and Confirm must request
            // a quit.
            Input.PressKey(KeyCode.Escape);
            GameLoop.Run(0.5f);
            Click("Confirm");
            Assert.True(Application.quitRequested);
            // The quit flag lives on the static Application, so it is cleared for the tests that
            // follow.
            Application.quitRequested = false;
        }

        [Fact]
        public void TheShopMovesTheCameraAndDressesTheModelUntilTheBackButtonClosesIt()
        {
            List<string> model = new List<string>();
            // Records each model change as "Category:path" so the test can see which hair the
            // model wears.
            System.Action<Item.Category, string> onModel = (c, path) => model.Add(c + ":" + path);
            GameEventsManager.OnChangeModel += onModel;
            Click("ShopTab");
            Click("HairTab");
            Transform camera = Find("_cameraTransform").transform;
            // The camera's parent is the pivot named after MainMenuCameraPivot's int value, so the
            // hair tab must move it to the hair pivot.
            Assert.Equal("Pivot" + (int)MainMenuCameraPivot.Hair, camera.parent.name);
            Click("Mohawk");
            Assert.Equal("Hair:hair_02", model.Last());

            Input.PressKey(KeyCode.Escape);
            GameLoop.Run(0.5f);
            // Unsubscribed before the asserts, so a failing assert cannot leave the handler on the
            // static event.
            GameEventsManager.OnChangeModel -= onModel;
            Assert.Null(Find("Shop"));
            Assert.Equal("Pivot" + (int)MainMenuCameraPivot.FullBody, camera.parent.name);
            // Leaving the shop without buying must put the starting hair back: the last Hair
            // change is hair_00, not the mohawk's hair_02.
            Assert.Equal("Hair:hair_00", model.Last(m => m.StartsWith("Hair")));
        }

        [Fact]
        public void TheEnergyAndRateButtonsOpenTheirPopups()
        {
            Click("EnergyButton");
            Click("Watch");
            // The energy popup's Watch button is expected to end on the NoAds popup.
            Assert.NotNull(Find("NoAds"));

            Click("SettingsTab");
            Click("RateButton");
            Click("Yes");
            Click("Rate");
            // Rating must open the review controller's page as the last opened URL and store
            // ReviewDone as true through ES2.
            Assert.Equal(Singleton<GameReviewController>.Instance.ratingPageUrl, Application.openedUrls.Last());
            Assert.True(ES2.Load<bool>("ReviewDone"));
        }

        [Fact]
        public void TheStatsViewShowsThePlayerAndItsTeam()
        {
            PlayerStatsGuiContext stats = Context<PlayerStatsGuiContext>("Stats");
            Assert.Equal(player.Money, stats.Money);
            // Speed 17 and full energy are what this setup's new character is expected to have.
            Assert.Equal(17, stats.Speed);
            Assert.Equal("Coral Bay FC", stats.TeamName);
            Assert.Equal("100/100", stats.EnergyText);

            // The context is read again after the change, so its Money must follow the player's
            // without reloading the scene.
            player.UpdateMoney(-300);
            Assert.Equal(player.Money, stats.Money);
        }

        [Fact]
        public void EnergyComesBackOverTime()
        {
            SaveManager.isCharacterCreated = true;
            // At full energy the timer label shows the energy itself rather than a countdown.
            Assert.Equal("100/100", Find<UILabel>("_labelTimer").text);
            player.UpdateEnergy(-10);
            GameLoop.Run(1.6f);
            // After losing 10 energy, about a second and a half in, the countdown to the next
            // point reads 02:59.
            Assert.Equal("02:59", Find<UILabel>("_labelTimer").text);
            // At 30x, the 6 seconds of run are 180 game seconds, one point: energy goes from 90 to
            // 91.
            Time.timeScale = 30f;
            GameLoop.Run(6f);
            Assert.Equal(91, player.Energy);
            Assert.Equal("91/100", Context<PlayerStatsGuiContext>("Stats").EnergyText);
        }

        [Fact]
        public void EnergyComesBackWhileTheGameIsClosed()
        {
            // Energy drops from 100 to 50 and the game closes, which writes the regen time to the
            // save.
            player.UpdateEnergy(-50);
            Restart();
            string key = "EnergyRegenTime";
            System.DateTime saved = SSBall.Utility.ToDateTime(PlayerPrefs.GetString(key));
            // Winds the saved regen time back by 3 × 180 seconds, as if the game had been closed
            // for three points' worth of time.
            PlayerPrefs.SetString(key, saved.AddSeconds(-3 * 180).ToString());
            // After Restart the GameManager singleton gives a player loaded from the save; one
            // frame later it must have caught up to 50 + 3 = 53.
            Player reopened = Singleton<GameManager>.Instance.player;
            GameLoop.Frame();
            Assert.Equal(53, reopened.Energy);
        }

        [Fact]
        public void ThePlayerIsSavedWhenTheGameCloses()
        {
            Click("ObjectivesTab");
            // Triggering the match objective clears the first mission, so Claim0 pays its 500.
            SSBall.MissionManager.Instance.TriggerMission(SSBall.MissionData.ObjectiveType.actv_mtch);
            int money = player.Money;
            Click("Claim0");
            player.SetTeam("Lakeside Town");
            // Money and team are checked only after Restart, so they must come from the save, not
            // the live player.
            Restart();
            Assert.Equal(money + 500, SaveManager.Player.Money);
            Assert.Equal("Lakeside Town", SaveManager.Player.CurrentTeamName);
        }

        [Fact]
        public void TheBoostViewShowsBoostersAndTheAdsOffer()
        {
            // boot_002 is equipped with 4 uses left; the boost view must list boots as available
            // with "4/5", no agent, and the starter pack on offer.
            Booster boots = (Booster)ItemDataManager.Instance.GetItem("boot_002");
            SaveManager.SetItemDuration(boots.id, 4);
            Singleton<GameManager>.Instance.Equip(boots);

            Assert.True(Context<BoostViewContext>("_uiBoostView").IsBootsAvailable);
            Assert.Equal("4/5", Context<BoostIconContext>("_bootsIcon").BoostDuration);
            Assert.False(Context<BoostViewContext>("_uiBoostView").IsAgentAvailable);
            Assert.True(Context<BoostViewContext>("_uiBoostView").StarterPackIsAvailable);

            // The ads boost also ends on NoAds and must not leave an ads boost in effect.
            Click("AdsBoost");
            Click("Watch");
            Assert.NotNull(Find("NoAds"));
            Assert.False(Singleton<TimeManager>.Instance.AdsBoostInEffect);
        }

        [Fact]
        public void TheObjectivesListTheMissions()
        {
            Click("ObjectivesTab");
            // The first mission's progress starts at 0 out of its trigger value.
            Assert.Equal("0/" + SSBall.MissionManager.CurrentMainMission.Data.triggerValue, Find<UILabel>("Progress0").text);
            Assert.Equal("Make 1 assist", Find<UILabel>("Mission2").text);

            // One match trigger brings the first mission to 1/1, and claiming it adds 500 money.
            SSBall.MissionManager.Instance.TriggerMission(SSBall.MissionData.ObjectiveType.actv_mtch);
            Assert.Equal("1/1", Find<UILabel>("Progress0").text);
            int money = player.Money;
            Click("Claim0");
            Assert.Equal(money + 500, player.Money);
        }

        [Fact]
        public void MissionAndItemTextsAreInTheChosenLanguage()
        {
            Click("ObjectivesTab");
            Assert.Equal("Play 1 match", Find<UILabel>("Mission0").text);
            Click("SettingsTab");
            // Setting the language popup to Indonesian must retranslate the mission text once the
            // tab is shown again.
            Find<UIPopupList>("_popupListLanguages").value = "Indonesian";
            Click("ObjectivesTab");
            Assert.Equal("Mainkan 1 pertandingan", Find<UILabel>("Mission0").text);

            SSBall.MissionManager.Instance.TriggerMission(SSBall.MissionData.ObjectiveType.actv_mtch);
            // The run lets the mission notice appear; it and the shop item description must also
            // be in Indonesian.
            GameLoop.Run(0.5f);
            Assert.Equal("Mainkan 1 pertandingan", Find<UILabel>("_labelText").text);
            Click("ShopTab");
            Click("HairTab");
            Click("Mohawk");
            Click("Buy");
            Assert.Equal("Tampil menonjol di lapangan.", Find<UILabel>("Description").text);
        }

        [Fact]
        public void ThePlayButtonsStartAnOfficialOrAnExhibitionThatCostsEnergy()
        {
            // Energy falls to 5, below the exhibition cost of 10, so Start stays on MainMenu and
            // takes nothing.
            player.UpdateEnergy(-95);
            Click("PlayExhibition");
            Assert.Equal("10", Find<UILabel>("EnergyCost").text);
            Click("StartExhibition");
            Assert.Equal("MainMenu", Scene);
            Assert.Equal(5, player.Energy);

            // Back at 100, Start loads Match and takes 10, leaving 90, and the current match is an
            // exhibition.
            player.UpdateEnergy(95);
            Click("StartExhibition");
            Assert.Equal("Match", Scene);
            Assert.Equal(90, player.Energy);
            Assert.True(TournamentController.isExhibitionMatch(TournamentModel.GetCurrentMatch()));

            SceneManager.LoadScene("MainMenu");
            GameLoop.Run(0.5f);
            // From the menu again, the prematch tab's start button must begin the player's
            // Division C league match.
            Click("PrematchTab");
            Click("buttonStart");
            Assert.Equal("Match", Scene);
            Assert.Equal("Division C", TournamentModel.GetCurrentMatch().MatchOwner);
        }
    }
}
