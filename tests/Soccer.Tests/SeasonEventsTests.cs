/*
 * Plays through the main menu's season, settings and notification flows. The base class loads the
 * menu scene and supplies Find, Click, Context and the player; each test acts by clicking named
 * objects and reading labels, and uses GameLoop.Run to let pop-ups and toasts appear. Season
 * pop-ups are driven by events from the tournament code, while toasts and choice dialogs are
 * queued through NotificationManager.
 */
using System.Collections.Generic;
using System.Linq;
using com.kleberswf.lib.core;
using Soccer.Tournament;
using UnityEngine;
using UnityEngine.SceneManagement;
using Valvonia.Notification;
using Xunit;

namespace Soccer.Tests
{
    public class SeasonEventsTests : MainMenuSceneTest
    {
        [Fact]
        public void AtTheSeasonsEndTheMenuShowsTheSeasonThePromotionAndTheOffers()
        {
            List<List<FixtureMatch>> week;
            // Simulates every week until no matches are left; each group of a week is played
            // through the owner of its first match.
            while ((week = TournamentController.GetWeekWorldMatch()).Count > 0)
                foreach (List<FixtureMatch> group in week)
                    TournamentController.SimulateWeekGame(group[0].MatchOwner);
            // 99 wins puts the player's club at the top of Division C, which leads to promotion to
            // Division B.
            TournamentController.GetTournamentByName("Division C").TournamentParticipants.Single(t => t.TeamName == "Coral Bay FC").TotalWin = 99;
            player.BaseStrength = player.BaseSpeed = player.BaseSkill = 30;

            // Reloading the menu, then half a second of run time, brings up the end-of-season
            // pop-up.
            SceneManager.LoadScene("MainMenu");
            GameLoop.Run(0.5f);
            Assert.Equal("End of Season", Find<UILabel>("Title").text);
            Click("SeasonConfirm");
            Assert.Equal("Promoted to", Find<UILabel>("Title").text);
            Assert.Equal("Division B", Find<UILabel>("League").text);
            Click("PromotionConfirm");
            Assert.Equal("Starting New Season", Find<UILabel>("Title").text);
            // Two more confirms lead on to the contract offers.
            Click("SeasonConfirm");
            Click("SeasonConfirm");

            UIMatchup[] offers = Find("_contractOffer").GetComponentsInChildren<UIMatchup>();
            Assert.Equal(3, offers.Length);
            string club = offers[0].labelTeamName1.text;
            // Picking the first offer shows its club, and JoinTeam signs it.
            offers[0].GetComponent<UIButton>().OnClick();
            Assert.Equal(club, Find<UILabel>("_labelTeamName").text);
            Click("JoinTeam");

            Assert.Equal(club, player.CurrentTeamName);
            Assert.Equal(club, Context<Soccer.binding.contexts.PlayerStatsGuiContext>("Stats").TeamName);
            // After joining, the offers are closed and the season is back at its start.
            Assert.Null(Find("_contractOffer"));
            Assert.Equal(SeasonPhase.Start, TournamentData.GetSeasonPhase());
        }

        [Fact]
        public void TheSeasonPopUpsShowAPhaseOnlyWhileTheirViewsAreOn()
        {
            GameObject model = new GameObject("SeasonModel");
            // A view model that shows the season pop-ups when the phase-changed event fires.
            model.AddComponent<TournamentEventViewModel>();
            SeasonPhaseChangedEvent start = new SeasonPhaseChangedEvent(new SeasonPhaseChangedData { phase = SeasonPhase.Start, tournament = TournamentController.GetTournamentByName("Division C") });
            EventManager.Instance.TriggerEvent(start);
            GameLoop.Run(0.5f);
            Assert.Equal("Starting New Season", Find("SeasonChange").GetComponentInChildren<UILabel>().text);

            // The first pop-up is closed before the view and the model are switched off.
            Find<kia.ui.notification.NGUINotificationWindow>("SeasonChange").Hide();
            Click("SeasonConfirm");
            GameObject view = Find("TournamentEvents");
            model.SetActive(false);
            view.SetActive(false);
            // Fired while both are off, this phase change is never shown, even after the view
            // comes back on.
            EventManager.Instance.TriggerEvent(start);
            GameLoop.Run(0.5f);
            view.SetActive(true);
            Assert.Null(Find("SeasonChange"));
            Assert.Null(Find("SeasonPhase"));
        }

        [Fact]
        public void SettingsToggleTheSoundSaveItAndChangeTheLanguage()
        {
            Click("SettingsTab");
            Find<UIToggle>("_toggleMusic").value = false;
            // Turning the music off is saved and mutes the menu music bus; the effects toggle
            // mutes the effects bus.
            Assert.False(SaveManager.musicState);
            Assert.True(DarkTonic.MasterAudio.MasterAudio.IsBusMuted("BGM_MENU"));
            Find<UIToggle>("_toggleSFX").value = false;
            Assert.True(DarkTonic.MasterAudio.MasterAudio.IsBusMuted("SFX"));

            // Picking a language from the list stores it and changes the flag sprite.
            Find<UIPopupList>("_popupListLanguages").value = "Indonesian";
            Assert.Equal(Soccer.Localization.SoccerLocalizationController.Language.Indonesian, SaveManager.LocalizationLanguage);
            Assert.Equal("flag/Indonesian", Find<UISprite>("_spriteNationality").spriteName);

            Assert.StartsWith("[FFEB04]Game Design[-]", Find<UILabel>("_creditsLabel").text);
            GameLoop.Run(4f);
            // Four seconds of scrolling takes the credits to between 5 and 15 percent.
            Assert.InRange(Find<UIProgressBar>("_creditsScrollBar").value, 0.05f, 0.15f);
            Find<UIButton>("_buttonContactUs").OnClick();
            Assert.StartsWith("mailto:", Application.openedUrls.Last());

            Restart();
            Assert.False(SaveManager.musicState);
            // The bus is unmuted by hand; loading the audio manager mutes it again from the saved
            // setting.
            DarkTonic.MasterAudio.MasterAudio.UnmuteBus("BGM_MENU");
            Singleton<AudioManager>.Instance.Load();
            Assert.True(DarkTonic.MasterAudio.MasterAudio.IsBusMuted("BGM_MENU"));
        }

        [Fact]
        public void ToastsShowOneAfterAnotherAndAChoiceCallsItsAction()
        {
            NotificationManager.ShowToast("First", "one");
            // Two toasts at once are queued: the first is up at 0.5 s and the second by 2 s.
            NotificationManager.ShowToast("Second", "two");
            GameLoop.Run(0.5f);
            Assert.Equal("First", Find<UILabel>("_labelTitle").text);
            GameLoop.Run(1.5f);
            Assert.Equal("Second", Find<UILabel>("_labelTitle").text);

            // The objective held by the first main mission, so the mission toast appears.
            SSBall.MissionManager.Instance.TriggerMission(SSBall.MissionData.ObjectiveType.actv_mtch);
            GameLoop.Run(2f);
            Assert.Equal("Objective Completed", Find<UILabel>("_labelTitle").text);
            // Queued while the toast slides out: each is shown, in turn.
            GameLoop.Run(0.6f);
            // Two more queued while the mission toast slides out; each still appears, in the order
            // asked.
            NotificationManager.ShowToast("Third", "three");
            NotificationManager.ShowToast("Fourth", "four");
            GameLoop.Run(1f);
            Assert.Equal("Third", Find<UILabel>("_labelTitle").text);
            GameLoop.Run(1.5f);
            Assert.Equal("Fourth", Find<UILabel>("_labelTitle").text);

            // The choice window is hidden until a choice is asked for.
            Assert.Null(Find("dialog"));
            Assert.Null(Find("blocker"));
            string chosen = null;
            NotificationData yes = new NotificationData("Yes"), no = new NotificationData("No");
            yes.OnChosenEvent += () => chosen = "yes";
            no.OnChosenEvent += () => chosen = "no";
            NotificationManager.ShowMultipleChoice("Keep playing?", new[] { yes, no });
            Assert.Equal("Keep playing?", Find<UnityEngine.UI.Text>("dialogText").text);
            // Only the choices under notificationParent are counted, in the order given.
            NotificationChoice[] choices = Object.FindObjectsOfType<NotificationChoice>().Where(c => c.transform.parent.name == "notificationParent").ToArray();
            Assert.Equal(new[] { "Yes", "No" }, choices.Select(c => c.choiceText.text));
            // Clicking the second choice runs its own handler, not the first's.
            choices[1].OnPointerClick(new UnityEngine.EventSystems.PointerEventData());
            Assert.Equal("no", chosen);
            NotificationManager.HideMultipleChoiceEvent();
            Assert.Null(Find("dialog"));
        }
    }
}
