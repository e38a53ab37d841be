/*
 * Tests the debug tools on the Cheats object, the analytics log, a state machine sample and
 * BitStrap's Timer. The tests drive the game by clicking objects by name and running GameLoop
 * frames, and they use the player field and the Find, Click and Context helpers inherited from
 * MainMenuSceneTest. Some tests swap Console.Out for a StringWriter to check logged text, and they
 * restore it in a finally block so later tests still write to the console.
 */
using System;
using System.IO;
using System.Linq;
using com.kleberswf.lib.core;
using UnityEngine;
using Xunit;

namespace Soccer.Tests
{
    public class DebugToolsTests : MainMenuSceneTest
    {
        /// <summary>
        /// Every tool call in this class finds its component of type T through Find with the name
        /// Cheats.
        /// </summary>
        private static T Tool<T>() where T : Component { return Find<T>("Cheats"); }

        [Fact]
        public void CheatsChangeThePlayersState()
        {
            // The starting balances are kept so that the asserts check the changes, +1000 and
            // -1000, whatever the save held.
            int money = player.Money, footbucks = player.Footbucks;
            Tool<Cheat>().AddMoney();
            Tool<Cheat>().ReduceFootbucks();
            Tool<Cheat>().ReduceEnergy();
            Tool<Cheat>().AddMood();
            Assert.Equal(money + 1000, player.Money);
            Assert.Equal(footbucks - 1000, player.Footbucks);
            // This is a fixed 90, not a change, so the assert depends on the energy the player has
            // when the test starts.
            Assert.Equal(90, player.Energy);

            // The boots are bought through the shop screens in the order they open, and the later
            // asserts refer to this item as boot_002.
            Click("ShopTab");
            Click("BootsTab");
            Click("Speed Boots");
            Click("Buy");
            Click("Confirm");
            Click("Close");
            // The cheat acts on the category held in boosterCategory, so that category must be set
            // before ReduceItemDuration runs.
            Tool<Cheat>().boosterCategory = Item.Category.Boots;
            Tool<Cheat>().ReduceItemDuration();
            // The bought boots are expected to have a duration of 5, and the cheat takes one off.
            Assert.Equal(5 - 1, SaveManager.GetItemDuration("boot_002"));

            Tool<Cheat>().OfferStarterPack();
            // Half a second of game loop lets the offer open before its title is read.
            GameLoop.Run(0.5f);
            Assert.Equal("Starter Pack", Find<UILabel>("Title").text);

            // After the reset, the purchase is gone and the money is 100000, the amount a fresh
            // save is expected to hold.
            Tool<Cheat>().ResetSave();
            Assert.False(SaveManager.HasItem("boot_002"));
            Assert.Equal(100000, SaveManager.Player.Money);
        }

        [Fact]
        public void TheDebugButtonsShowTheStateAndKeepTheSaveInTheCloud()
        {
            // Each process gets its own cloud folder, passed through SOCCER_CLOUD, so concurrent
            // runs don't share it; the finally block deletes it.
            string cloud = Path.Combine(Path.GetTempPath(), "soccer-cloud-" + Environment.ProcessId);
            Environment.SetEnvironmentVariable("SOCCER_CLOUD", cloud);
            StringWriter log = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(log);
            try
            {
                Tool<DebugTest>().ShowStats();
                Tool<DebugTest>().ShowEquipment();
                // Spending 1234 makes the saved money differ from the reset amount, so a load that
                // left the reset value would fail.
                player.UpdateMoney(-1234);
                int money = player.Money;
                // The steps run in this order: save, then change the money and reset, then load;
                // only the saved amount passes both asserts.
                Tool<DebugTest>().CloudSave();
                Tool<Cheat>().AddMoney();
                Tool<Cheat>().ResetSave();
                Tool<DebugTest>().CloudLoad();
                GameLoop.Run(0.5f);

                Assert.Contains("Speed : <color=cyan>17</color>", log.ToString());
                Assert.Contains("bootsId=boot_001, trainingKitId=player_trainingkit_basic, agentId=,", log.ToString());
                Assert.Equal(money, Singleton<GameManager>.Instance.player.Money);
                // The money is checked both on GameManager's player and in the Stats binding
                // context, so the loaded value must reach the UI as well.
                Assert.Equal(money, Context<Soccer.binding.contexts.PlayerStatsGuiContext>("Stats").Money);
            }
            finally
            {
                Console.SetOut(console);
                Directory.Delete(cloud, true);
            }
        }

        [Fact]
        public void EachAnalyticsEventIsShownAndUploaded()
        {
            // uploaded is a static list; it is cleared so that Single sees only this test's event.
            AnalyticsUpload.uploaded.Clear();
            SSBall.MissionManager.Instance.TriggerMission(SSBall.MissionData.ObjectiveType.actv_mtch);
            Click("ObjectivesTab");
            Click("Claim0");

            Assert.Contains("mission_id : main_01", Find<UnityEngine.UI.Text>("AnalyticsLog").text);
            Assert.Equal("finish_mission", AnalyticsUpload.uploaded.Single()["event"]);
        }

        [Fact]
        public void TheStateMachineSampleRunsItsStates()
        {
            StringWriter log = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(log);
            try
            {
                new GameObject("Sample").AddComponent<SMClientSample>();
                GameLoop.Frame();
            }
            finally
            {
                Console.SetOut(console);
            }
            // Each enter line is cut after its first 24 characters, and Trim removes the '\r' that
            // a Windows line ending leaves after Split('\n').
            string[] enters = log.ToString().Split('\n').Where(l => l.StartsWith("SMState enter")).Select(l => l.Substring(24).Trim()).ToArray();
            // The states are compared in order, so a repeated state or a change in the order of
            // the sample's transitions fails the test.
            Assert.Equal(new[] { "sample", "bobo", "kalau", "kalau", "bobo", "sample", "kalau", "bobo", "sample" }, enters);
            Assert.Contains("onStateResponse DONE", log.ToString());
        }

        [Fact]
        public void ATimerCallsBackOnceItsTimeIsUp()
        {
            int calls = 0;
            BitStrap.Timer timer = new BitStrap.Timer(2f);
            timer.onTimer.Register(() => calls++);
            timer.Start();
            for (int i = 0; i < 50; i++) { GameLoop.Frame(); timer.OnUpdate(); }
            Assert.True(timer.IsRunning);
            // For 50 frames to leave 0.2 to 0.4 of the 2 seconds, those frames must add up to 1.6
            // to 1.8 seconds, about 0.032 to 0.036 seconds each.
            Assert.InRange(timer.RemainingTime, 0.2f, 0.4f);
            for (int i = 0; i < 20; i++) { GameLoop.Frame(); timer.OnUpdate(); }
            // Twenty more frames go past the 2 seconds, and a count of 1 checks that the callback
            // fires once rather than on each update after the end.
            Assert.Equal(1, calls);
            Assert.False(timer.IsRunning);
        }
    }
}
