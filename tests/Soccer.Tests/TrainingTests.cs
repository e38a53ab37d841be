/*
 * Drives the main menu's training and leisure screens through clicks and simulated taps.
 * Afterwards it checks the player's energy, mood, money and stats, and the values shown by the
 * bound GUI contexts. Touches plays a tap mini-game by tapping once per 0.1 seconds of game time.
 * Assertions read the player field provided by the MainMenuSceneTest base.
 */
using com.kleberswf.lib.core;
using Soccer.binding.contexts;
using UnityEngine;
using Xunit;

namespace Soccer.Tests
{
    public class TrainingTests : MainMenuSceneTest
    {
        /// <summary>
        /// Taps one fixed point and lets 0.1 seconds pass after each tap, so eight taps span 0.8
        /// seconds.
        /// </summary>
        private static void Touches(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Input.Tap(1, 1);
                GameLoop.Run(0.1f);
            }
        }

        [Fact]
        public void ATrainingCostsEnergyAndItsMiniGameRaisesTheStat()
        {
            // Mood is lowered by 10 before being captured, and training is then expected to take 2
            // to 5 more from it.
            player.UpdateMood(-10);
            int strength = player.BaseStrength, mood = player.Mood;
            Click("TrainingTab");
            Click("TrainStrength");
            // Starting strength training costs 10 energy, taking it from 100 to 90.
            Assert.Equal(90, player.Energy);
            Assert.Equal(MinigameData.QTEText[0], Find<UILabel>("QTEText").text);
            Click("StartMiniGame");
            // Eight quick taps pass the mini-game, which later shows as a strength gain of 1 to 3.
            Touches(8);
            // The tap label shows only once the result has played.
            Assert.Equal(0f, Find<UILabel>("tapToContinueLabel").alpha);
            GameLoop.Run(2f);
            Assert.True(Find<UILabel>("tapToContinueLabel").alpha > 0f);

            int gain = player.BaseStrength - strength;
            Assert.InRange(gain, 1, 3);
            // The result label and the bound stats context both show the new strength.
            Assert.Equal(player.BaseStrength.ToString(), Find<UILabel>("_strengthResult").text);
            Assert.Equal(player.BaseStrength, Context<PlayerStatsGuiContext>("Stats").Strength);
            Assert.InRange(player.Mood, mood - 5, mood - 2);
            Transform top = Find("_topPanel").transform;
            // The top panel sits at half the screen height while the result shows, and goes back
            // to 0 once the player continues.
            Assert.Equal(Screen.height * 0.5f, top.localPosition.y);

            Click("TapToContinue");
            Assert.Null(Find("TrainingScreen"));
            Assert.Equal(0f, top.localPosition.y);
        }

        [Fact]
        public void AFailedTrainingGainsNothingAndTooLittleEnergyStartsNone()
        {
            int skill = player.BaseSkill;
            Click("TrainingTab");
            Click("TrainSkill");
            Click("StartMiniGame");
            // Six seconds with no taps fails the mini-game, and the skill stays unchanged.
            GameLoop.Run(6f);
            Assert.Equal(skill, player.BaseSkill);
            Assert.Equal(skill.ToString(), Find<UILabel>("_skillResult").text);
            Click("TapToContinue");

            // Adding the difference sets energy to exactly 5; speed training then does not open
            // and takes nothing.
            player.UpdateEnergy(5 - player.Energy);
            Click("TrainingTab");
            Click("TrainSpeed");
            Assert.Equal(5, player.Energy);
            Assert.Null(Find("TrainingScreen"));
        }

        [Fact]
        public void ABoughtTrainerLowersTheTrainingsCostAndIsUsedUpByIt()
        {
            // Buys the Physio trainer through the shop before any training.
            Click("ShopTab");
            Click("TrainerTab");
            Click("Physio");
            Click("Buy");
            Click("Confirm");
            Click("Close");
            Click("TrainingTab");
            Click("TrainSpeed");
            // A 20% discount on the speed training's 10 energy.
            Assert.Equal(100 - 8, player.Energy);
            Click("StartMiniGame");
            GameLoop.Run(12f);
            Assert.NotNull(Find("_trainingCompleteWindow"));
            // One training uses up one of the trainer's durations, taking it from 10 to 9.
            Assert.Equal(10 - 1, SaveManager.GetItemDuration("trainer_002"));
        }

        [Fact]
        public void ALeisureCostsEnergyAndMoneyRaisesTheMoodAndTakesItsTime()
        {
            // The beach costs 200 money and 5 energy, raises mood by 10 to 15, and hides the 3D
            // menu until three seconds have passed.
            player.UpdateMood(-10);
            int money = player.Money, mood = player.Mood;
            Click("LeisureTab");
            Find<UIToggle>("Beach").value = true;
            Assert.True(Context<LeisureViewModelContext>("Leisure").CanLeisure);
            Click("StartLeisure");

            Assert.Equal(money - 200, player.Money);
            Assert.Equal(95, player.Energy);
            Assert.InRange(player.Mood, mood + 10, mood + 15);
            Assert.Null(Find("mainMenu3D"));
            GameLoop.Run(3f);
            Assert.NotNull(Find("mainMenu3D"));
            // The current leisure id is cleared once the leisure is over.
            Assert.Equal(GameValues.currentLeisureId, string.Empty);
        }

        [Fact]
        public void ALeisureThePlayerCanNoLongerPayForDoesNotStart()
        {
            Click("LeisureTab");
            Find<UIToggle>("Dinner").value = true;
            Assert.True(Context<LeisureViewModelContext>("Leisure").CanLeisure);
            // Dinner was affordable when it was chosen; after money drops to 200, the start is
            // refused, nothing is spent and CanLeisure turns false.
            player.UpdateMoney(200 - player.Money);
            Click("StartLeisure");
            Assert.Equal(200, player.Money);
            Assert.False(Context<LeisureViewModelContext>("Leisure").CanLeisure);
            Assert.NotNull(Find("mainMenu3D"));
        }
    }
}
