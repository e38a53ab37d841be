/*
 * Checks how missions progress, pay out, cool down and are saved, going through MissionManager and
 * the current player. Each sub mission is reached through its slot in CurrentSubMission;
 * TriggerMission adds progress to whichever missions hold the given objective, and
 * MissionManager's static events report changes and successes. Claiming or skipping a slot puts a
 * WAITING mission in it until the cooldown ends, measured by the game loop while running and by a
 * saved time across restarts. The random seed is fixed so the same missions are drawn in each run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.kleberswf.lib.core;
using SSBall;
using UnityEngine;
using Xunit;

namespace Soccer.Tests
{
    public class MissionTests : GameTest
    {
        private readonly Player player;

        public MissionTests()
        {
            // Fixed seed, so mission draws and refills are the same in every run.
            UnityEngine.Random.InitState(3);
            player = Singleton<GameManager>.Instance.player;
        }

        private static MissionManager Missions { get { return MissionManager.Instance; } }

        /// <summary>
        /// Index 0 to 2 into the current sub missions, matching MissionSlot.SubMission0 to
        /// SubMission2 as used here.
        /// </summary>
        private static MissionModel Slot(int i) { return MissionManager.CurrentSubMission[i]; }

        [Fact]
        public void ASubMissionSucceedsOnceAndPaysWhenClaimed()
        {
            MissionModel mission = Slot(0);
            MissionData.ObjectiveType objective = mission.Data.Objective;
            int successes = 0;
            MissionManager.MissionDelegate onSuccess = (slot, model) => successes++;
            MissionManager.OnMissionSuccessEvent += onSuccess;

            // One short of the trigger value: progress without clearing.
            Missions.TriggerMission(objective, mission.Data.triggerValue - 1);
            Assert.False(mission.IsClear());
            Missions.TriggerMission(objective);
            // The second trigger past the goal does not fire the success event again, so the count
            // stays at 1.
            Missions.TriggerMission(objective);
            MissionManager.OnMissionSuccessEvent -= onSuccess;
            Assert.True(mission.IsClear());
            Assert.Equal(1, successes);
            Assert.True(Missions.IsThereAnyMissionCompleted());

            int money = player.Money, footbucks = player.Footbucks, mood = player.Mood;
            // Claiming pays the reward and swaps the slot for a WAITING mission whose trigger
            // value is the waiting time.
            Missions.sendRewardClaimedEvent(MissionSlot.SubMission0, mission);

            // Only the reward's own balance is read: Money and Footbucks by name, and mood for any
            // other reward type.
            int paid = mission.Data.rewardType1 == "Money" ? player.Money - money
                : mission.Data.rewardType1 == "Footbucks" ? player.Footbucks - footbucks : player.Mood - mood;
            Assert.True(paid > 0);
            Assert.Equal(MissionData.ObjectiveType.WAITING, Slot(0).Data.Objective);
            Assert.Equal((int)MissionManager.WaitingTime, Slot(0).Data.triggerValue);

            // Only the live sub missions hold their objectives: a claimed one, or one put on hold,
            // can be drawn again.
            Missions.SkipWaitingMission(0);
            Missions.WaitSubMission(Slot(1));
            Assert.Equal(MissionManager.CurrentSubMission.Select(m => m.Data.Objective).Where(o => o != MissionData.ObjectiveType.WAITING).OrderBy(o => o),
                Missions.CurrentObjective.OrderBy(o => o));
        }

        [Fact]
        public void AMainMissionCountsWhatThePlayerDoes()
        {
            // A fresh profile starts at main mission 1, which clears after a single match.
            Assert.Equal(1, MissionManager.CurrentMainMission.Data.id);
            Assert.Equal(MissionData.ObjectiveType.actv_mtch, MissionManager.CurrentMainMission.Data.Objective);
            Missions.TriggerMission(MissionData.ObjectiveType.actv_mtch);
            Assert.True(MissionManager.CurrentMainMission.IsClear());

            Missions.ClaimMainMissionRewards();
            // Claiming moves on to mission 2, whose progress starts from zero.
            Assert.Equal(2, MissionManager.CurrentMainMission.Data.id);
            Assert.Equal(0f, MissionManager.CurrentMainMission.Progress.CurrentProgress);
        }

        [Fact]
        public void AnObjectiveNoMissionHoldsChangesNothing()
        {
            // The first objective held by no mission at all, neither main nor sub, leaving out
            // WAITING.
            MissionData.ObjectiveType unheld = Enum.GetValues(typeof(MissionData.ObjectiveType)).Cast<MissionData.ObjectiveType>()
                .First(o => o != MissionData.ObjectiveType.WAITING && o != MissionManager.CurrentMainMission.Data.Objective
                    && !MissionManager.CurrentSubMission.Any(m => m.Data.Objective == o));
            int changes = 0;
            MissionManager.MissionDelegate onChange = (slot, model) => changes++;
            MissionManager.OnMissionChangedEvent += onChange;
            // Even a trigger of 100 leaves all missions alone and fires no change event.
            Missions.TriggerMission(unheld, 100);
            MissionManager.OnMissionChangedEvent -= onChange;

            Assert.Equal(0, changes);
            Assert.Equal(0f, MissionManager.CurrentMainMission.Progress.CurrentProgress);
            Assert.All(MissionManager.CurrentSubMission, m => Assert.Equal(0f, m.Progress.CurrentProgress));
        }

        [Fact]
        public void ASkippedSlotWaitsItsCooldownInGameTime()
        {
            Missions.SkipMission(MissionSlot.SubMission1);
            Assert.Equal(MissionData.ObjectiveType.WAITING, Slot(1).Data.Objective);

            // The loop runs at sixty times normal speed: the slot still waits after 59 of Run's
            // time and is refilled after 60.1.
            Time.timeScale = 60f;
            GameLoop.Run(59f);
            Assert.Equal(MissionData.ObjectiveType.WAITING, Slot(1).Data.Objective);
            GameLoop.Run(1.1f);
            Assert.NotEqual(MissionData.ObjectiveType.WAITING, Slot(1).Data.Objective);
            // The refilled slot does not repeat an objective held by the other two, so there are
            // three different ones.
            Assert.Equal(3, MissionManager.CurrentSubMission.Select(m => m.Data.Objective).Distinct().Count());
        }

        [Fact]
        public void SlotsAndCooldownsSurviveARestartAndRunWhileClosed()
        {
            Missions.SkipMission(MissionSlot.SubMission2);
            // One step of progress on slot 0 and a waiting slot 2, both to be carried over the
            // restart.
            Missions.TriggerMission(Slot(0).Data.Objective);
            string[] ids = MissionManager.CurrentSubMission.Select(m => m.Data.missionID).ToArray();
            float progress = Slot(0).Progress.CurrentProgress;

            Restart();
            Assert.True(Singleton<GameManager>.Instance.IsInit);
            Assert.Equal(ids, MissionManager.CurrentSubMission.Select(m => m.Data.missionID));
            Assert.Equal(progress, Slot(0).Progress.CurrentProgress);
            Assert.Equal(MissionData.ObjectiveType.WAITING, Slot(2).Data.Objective);

            // Closed for two hours: the cooldown is over at the next start.
            Restart();
            // The saved mission time is set back two hours, so the time the game was closed counts
            // as longer than the cooldown.
            PlayerPrefs.SetString("MissionTimeKey", DateTime.Now.AddHours(-2).ToString());
            Assert.True(Singleton<GameManager>.Instance.IsInit);
            Assert.NotEqual(MissionData.ObjectiveType.WAITING, Slot(2).Data.Objective);
            // The cooldown elapsing leaves slot 0's own mission in place.
            Assert.Equal(ids[0], Slot(0).Data.missionID);
        }
    
        [Fact]
        public void TheMissionPanelMarksSuccessesAndTogglesWithY()
        {
            GameObject root = new GameObject("Missions");
            // The panel is assembled while inactive, so the component's arrays are set before it
            // is enabled.
            root.SetActive(false);
            MissionUIDummy ui = root.AddComponent<MissionUIDummy>();
            // Three child objects per array, one for each sub mission slot.
            GameObject[] Objects(string name) => Enumerable.Range(0, 3).Select(i => new GameObject(name + i)).ToArray();
            ui.subComplete = Objects("done");
            ui.indicator = Objects("indicator");
            foreach (GameObject go in ui.subComplete.Concat(ui.indicator)) go.SetActive(false);
            root.SetActive(true);

            MissionModel mission = Slot(1);
            // Raising the objective straight to its trigger value clears slot 1 and turns on its
            // done mark and its indicator.
            Missions.TriggerMission(mission.Data.Objective, mission.Data.triggerValue);
            Assert.True(ui.subComplete[1].activeSelf);
            Assert.True(ui.indicator[1].activeSelf);
            // The indicator turns off again after about two seconds; the done mark stays.
            GameLoop.Run(2.1f);
            Assert.False(ui.indicator[1].activeSelf);

            bool shown = ui.panel.activeSelf;
            // Y toggles the panel within one frame.
            Input.PressKey(KeyCode.Y);
            GameLoop.Frame();
            Assert.NotEqual(shown, ui.panel.activeSelf);
            // Adding a MissionEventDummy flips the panel back to how it was before Y.
            root.AddComponent<MissionEventDummy>();
            Assert.Equal(shown, ui.panel.activeSelf);

            // Off, the panel marks nothing.
            root.SetActive(false);
            mission = Slot(2);
            Missions.TriggerMission(mission.Data.Objective, mission.Data.triggerValue);
            Assert.False(ui.subComplete[2].activeSelf);
        }
    }
}
