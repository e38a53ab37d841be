/*
 * Keeps the player's mission state: one main mission and three sub mission slots, held in static
 * fields and reached through a lazily created singleton. Progress comes in through TriggerMission,
 * which adds to missions whose objective matches. Waiting slots instead count up in seconds every
 * frame until their wait ends and a new sub mission is drawn. CurrentObjective tracks the
 * objectives held by sub slots so that redrawing avoids duplicates, and each slot change is
 * announced through static events. State is saved with ES2 plus a PlayerPrefs timestamp, and
 * loading credits waiting slots with the real time that passed in between.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using SSBall;
using UnityEngine.UI;

namespace SSBall
{
    public class MissionManager : MonoBehaviour
    {
        /// <summary>
        /// Objectives held by sub slots. RegenerateSubMission keeps drawing until it finds one not
        /// in this set, and removing or replacing a slot takes its objective back out.
        /// </summary>
        public HashSet<MissionData.ObjectiveType> CurrentObjective = new HashSet<MissionData.ObjectiveType>();
        private MissionUIDummy missionUIDummy;
        public const int MaxSubMission = 3;
        /// <summary>
        /// Wait length in seconds, since waiting progress grows by Time.deltaTime; 3600 makes a
        /// skipped or claimed slot wait one hour.
        /// </summary>
        public const float WaitingTime = 3600f;

        /// <summary>
        /// PlayerPrefs key for the wall-clock time of the last save, read back by LoadMission.
        /// </summary>
        private const string timePersistenceKey = "MissionTimeKey";

        public static event MissionDelegate OnMissionSuccessEvent;
        public static event MissionDelegate OnMissionChangedEvent;
        public static event MissionDelegate OnMissionGeneratedEvent;
        public static event OnRewardClaimed OnRewardClaimedEvent;
        public static event OnMissionSkip OnMissionSkipEvent;
        public static event OnMissionWaitingDone OnMissionWaitingDoneEvent;
        public static event OnMissionTrigger OnMissionTriggerEvent;

        private static MissionManager instance;
        public delegate void MissionDelegate(MissionSlot slot, MissionModel mission);

        /// <summary>
        /// The first access loads the Mission Manager prefab from Resources, creates the providers,
        /// loads or generates the missions and marks the instance loaded; later accesses return the
        /// same object.
        /// </summary>
        public static MissionManager Instance
        {
            get
            {
                if (instance == null)
                {
                    // Instantiate
                    GameObject go = Instantiate(Resources.Load("Mission Manager")) as GameObject;
                    instance = go.GetComponent<MissionManager>();
                    instance.Initialize();
                    instance.LoadMission();
                    instance.IsLoaded = true;

                    // Keeps the manager and its per-frame countdown alive across scene loads.
                    DontDestroyOnLoad(go);
                }
                return instance;
            }
        }


        [Header("Mission Data")]
        public static MissionModel CurrentMainMission;
        /// <summary>
        /// Starts empty. LoadMission adds exactly three entries so that slot index, MissionSlot
        /// value and list index line up, and Load, SaveMission and DecreaseWaitingTime index 0..2
        /// without checks.
        /// </summary>
        public static List<MissionModel> CurrentSubMission = new List<MissionModel>();

        #region Provider
        [Header("Mission Provider")]
        [SerializeField]
        MainMissionProvider mainMissionProvider;
        [SerializeField]
        SubMissionProvider subMissionProvider;
        [SerializeField]
        NullMissionProvider nullMissionProvider;
        [SerializeField]
        WaitingMissionProvider waitingMissionProvider;

        public delegate void MissionPopulate(MissionModel[] model);
        public static event MissionPopulate OnMissionPopulateEvent;

        /// <summary>
        /// This method and the send methods below invoke their static event only when at least one
        /// handler is subscribed.
        /// </summary>
        public void PopulateMission(MissionModel[] model)
        {
            if (OnMissionPopulateEvent != null)
                OnMissionPopulateEvent(model);
        }

        public void sendMissionSuccessEvent(MissionSlot missionSlot, MissionModel mission)
        {
            if (OnMissionSuccessEvent != null)
                OnMissionSuccessEvent(missionSlot, mission);
        }

        public void sendMissionChangedEvent(MissionSlot missionSlot, MissionModel missionModel)
        {
            if (OnMissionChangedEvent != null)
                OnMissionChangedEvent(missionSlot, missionModel);
        }

        public void sendMissionGeneratedEvent(MissionSlot missionSlot, MissionModel mission)
        {
            if (OnMissionGeneratedEvent != null)
            {
                OnMissionGeneratedEvent(missionSlot, mission);
            }
        }

        public void sendRewardClaimedEvent(MissionSlot slot, MissionModel model)
        {
            if (OnRewardClaimedEvent != null)
                OnRewardClaimedEvent(slot, model);
        }

        public void sendMissionSkipEvent(MissionSlot slot)
        {
            if (OnMissionSkipEvent != null)
                OnMissionSkipEvent(slot);
        }

        public void sendMissionWaitingDoneEvent(MissionModel mission)
        {
            if (OnMissionWaitingDoneEvent != null)
                OnMissionWaitingDoneEvent(mission);
        }

        /// <summary>
        /// Only raises the trigger event; progress itself changes through TriggerMission.
        /// </summary>
        public void missionTriggerEvent(MissionData.ObjectiveType objectiveType, float triggerValue)
        {
            if (OnMissionTriggerEvent != null)
                OnMissionTriggerEvent(objectiveType, triggerValue);
        }

        #endregion
        public bool IsLoaded { get; private set; }

        /// <summary>
        /// The manager listens to its own static events, so sendRewardClaimedEvent grants rewards
        /// through _OnMissionRewardClaim and sendMissionSkipEvent runs SkipMission.
        /// </summary>
        void OnEnable()
        {
            OnRewardClaimedEvent += _OnMissionRewardClaim;
            OnMissionSkipEvent += SkipMission;
        }

        void OnDisable()
        {
            OnRewardClaimedEvent -= _OnMissionRewardClaim;
            OnMissionSkipEvent -= SkipMission;
        }

        /// <summary>
        /// Re-sends all four missions in save order, main first and then slots 0..2, so a listener
        /// can rebuild its view.
        /// </summary>
        public void Load()
        {
            PopulateMission(new MissionModel[] { CurrentMainMission, CurrentSubMission[0], CurrentSubMission[1], CurrentSubMission[2] });
        }

        public delegate void OnRewardClaimed(MissionSlot slot, MissionModel model);
        public delegate void OnMissionSkip(MissionSlot slot);
        public delegate void OnMissionTrigger(MissionData.ObjectiveType objectiveType, float triggerValue);
        public delegate void OnMissionWaitingDone(MissionModel missionModel);

        /// <summary>
        /// Makes sure the mission data is loaded before any provider asks it for missions. It then
        /// replaces the serialized providers with fresh instances and reports success to the
        /// optional callback.
        /// </summary>
        public MissionManager Initialize(Action<bool> isSuccess = null)
        {
            if (!MissionDataManager.Instance.IsLoaded)
                MissionDataManager.Instance.Load();

            mainMissionProvider = new MainMissionProvider();
            subMissionProvider = new SubMissionProvider();
            nullMissionProvider = new NullMissionProvider();
            waitingMissionProvider = new WaitingMissionProvider();

            mainMissionProvider.Initialize();
            subMissionProvider.Initialize();
            nullMissionProvider.Initialize();
            waitingMissionProvider.Initialize();

            if (isSuccess != null)
                isSuccess(true);

            return this;
        }

        /// <summary>
        /// Advances waiting slots by the frame's scaled time.
        /// </summary>
        void Update()
        {
            DecreaseWaitingTime(Time.deltaTime);
        }

        /// <summary>
        /// Each of these Unity messages saves the missions and the current time, so the elapsed
        /// wait can be credited on the next load.
        /// </summary>
        void OnDestroy()
        {
            SaveMission();
        }

        void OnApplicationQuit()
        {
            SaveMission();
        }

        void OnApplicationPause()
        {
            SaveMission();
        }

        public MissionModel GenerateMainMission(MissionData data)
        {
            // The provider picks the main mission that follows data, and progress starts at zero.
            MissionModel result = new MissionModel(mainMissionProvider.GenerateMissionModel(data), new MissionProgress());
            // The main mission's id is outside the sub slot range 0..2.
            result.id = (int)MissionSlot.MainMission;
            return result;
        }

        public MissionModel GenerateSubMission(int missionId, MissionData data)
        {
            // The sub provider ignores the data passed in. Each call asks the data manager anew,
            // which is what lets RegenerateSubMission redraw.
            MissionModel result = new MissionModel(subMissionProvider.GenerateMissionModel(data), new MissionProgress());
            result.id = missionId;
            return result;
        }

        public MissionModel GenerateWaitingMission(int missionId, float waitingTime)
        {
            // Frees the old objective of this slot so it can be drawn again. This has to read the
            // slot before it is overwritten below. A slot emptied by RemoveSubMission holds the
            // null mission, which has no data; its objective is already freed.
            if (CurrentSubMission[missionId].Data != null)
                CurrentObjective.Remove(CurrentSubMission[missionId].Data.Objective);
            MissionModel result = new MissionModel(waitingMissionProvider.GenerateMissionModel(), new MissionProgress());
            result.id = missionId;
            // The wait length becomes the trigger target, so with 3600 the slot clears once its
            // progress reaches 3600 seconds.
            result.Data.SetTriggerValue((int)waitingTime);

            // Only a changed event is sent here, not a generated one.
            CurrentSubMission[missionId] = result;
            sendMissionChangedEvent((MissionSlot)missionId, result);

            return result;
        }

        public MissionModel GenerateNullMission(int missionId)
        {
            MissionModel result = new MissionModel(nullMissionProvider.GenerateMissionModel(null), new MissionProgress());
            result.id = missionId;
            return result;
        }

        /// <summary>
        /// Passes the current main data so the provider moves on to the next number. On the first
        /// run CurrentMainMission is null and the provider starts from mission 1. The changed event
        /// is sent before the generated event.
        /// </summary>
        public MissionModel RegenerateMainMission()
        {
            CurrentMainMission = GenerateMainMission(CurrentMainMission == null ? null : CurrentMainMission.Data);
            sendMissionChangedEvent(MissionSlot.MainMission, CurrentMainMission);
            sendMissionGeneratedEvent(MissionSlot.MainMission, CurrentMainMission);

            return CurrentMainMission;
        }

        public MissionModel RegenerateSubMission(int missionId, MissionModel subMission)
        {
            // Removing first frees the old objective, so it may be drawn again for this slot.
            if (subMission != null)
                RemoveSubMission(subMission);

            MissionModel model;
            // The loop ends only once the data manager returns a sub mission whose objective no
            // other slot holds.
            do
            {
                model = GenerateSubMission(missionId, null);
            }
            while (CurrentObjective.Contains(model.Data.Objective));

            CurrentObjective.Add(model.Data.Objective);
            model.id = missionId;

            CurrentSubMission[missionId] = model;
            sendMissionChangedEvent((MissionSlot)missionId, model);
            sendMissionGeneratedEvent((MissionSlot)missionId, CurrentSubMission[missionId]);

            return model;
        }

        /// <summary>
        /// Replaces a sub mission with a waiting mission in the same slot. If the model is not in
        /// the list, a null mission is returned and nothing is stored.
        /// </summary>
        public MissionModel WaitSubMission(MissionModel subMission, float waitingTime)
        {
            int missionId = subMission.id;
            int numberRemoved = RemoveSubMission(subMission);
            if (numberRemoved != -1)
            {
                MissionModel waitModel = GenerateWaitingMission(missionId, waitingTime);
                CurrentSubMission[numberRemoved] = waitModel;
                return CurrentSubMission[numberRemoved];
            }
            else
            {
                return GenerateNullMission(missionId);
            }
        }

        public MissionModel WaitSubMission(MissionModel subMission)
        {
            return WaitSubMission(subMission, WaitingTime);
        }

        /// <summary>
        /// IndexOf compares by reference here, since MissionModel does not override Equals, so only
        /// the exact stored instance is found. It returns the slot index, or -1 when the model is
        /// not stored.
        /// </summary>
        public int RemoveSubMission(MissionModel subMission)
        {
            int missionId = subMission.id;
            int index = CurrentSubMission.IndexOf(subMission);
            if (index != -1)
            {
                // Frees the removed mission's objective so it can be drawn again.
                CurrentObjective.Remove(subMission.Data.Objective);
                // The slot is left holding a null mission that carries the removed model's id.
                CurrentSubMission[index] = GenerateNullMission(missionId);
            }

            return index;
        }

        /// <summary>
        /// A null slot is first filled with a freshly drawn sub mission. For a waiting slot with
        /// target 3600 and progress 3599.5, adding 0.5 reaches 3600. The slot is then redrawn, and
        /// the waiting-done event carries the new mission.
        /// </summary>
        public void DecreaseWaitingTime(float waitingTime)
        {
            for (int i = 0; i < MaxSubMission; i++)
            {
                if (CurrentSubMission[i] == null)
                {
                    CurrentSubMission[i] = RegenerateSubMission(i, null);
                }

                if (CurrentSubMission[i].Data.Objective == MissionData.ObjectiveType.WAITING)
                {
                    CurrentSubMission[i].Progress.CurrentProgress += waitingTime;
                    if (CurrentSubMission[i].IsClear())
                    {
                        CurrentSubMission[i] = RegenerateSubMission(CurrentSubMission[i].id, CurrentSubMission[i]);
                        sendMissionWaitingDoneEvent(CurrentSubMission[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Restores the four saved missions when the ES2 key exists; otherwise it generates a new
        /// main mission and three sub missions.
        /// </summary>
        public void LoadMission()
        {
            if (ES2.Exists("Mission"))
            {
                MissionModel[] missionArray = ES2.LoadArray<MissionModel>("Mission");
                CurrentMainMission = missionArray[0];
                for (int i = 0; i < MaxSubMission; i++)
                {
                    // Add grows the list so that index i exists before the saved mission
                    // overwrites the placeholder. Each restored objective is recorded so that
                    // later draws avoid it.
                    CurrentSubMission.Add(GenerateNullMission(i));
                    CurrentSubMission[i] = missionArray[1 + i];
                    sendMissionChangedEvent((MissionSlot)i, missionArray[1 + i]);
                    CurrentObjective.Add(CurrentSubMission[i].Data.Objective);
                }
            }
            else
            {
                CurrentMainMission = RegenerateMainMission();
                for (int i = 0; i < MaxSubMission; i++)
                {
                    CurrentSubMission.Add(GenerateNullMission(i));
                    CurrentSubMission[i] = RegenerateSubMission(i, null);
                }
            }

            // Without a saved time the default is now, which gives about zero elapsed seconds. A
            // save made 90 minutes ago credits 5400 seconds in one call, enough to finish a
            // 3600-second wait and redraw that slot.
            string savedTimeString = PlayerPrefs.GetString(timePersistenceKey, DateTime.Now.ToString());
            DateTime savedTime = Utility.ToDateTime(savedTimeString);
            TimeSpan passedTime = DateTime.Now - savedTime;
            DecreaseWaitingTime((float)passedTime.TotalSeconds);
            
        }

        /// <summary>
        /// The array layout must match LoadMission: index 0 is the main mission and 1..3 are slots
        /// 0..2.
        /// </summary>
        public void SaveMission()
        {
            MissionModel[] missionArray = new MissionModel[4];
            missionArray[0] = CurrentMainMission;
            missionArray[1] = CurrentSubMission[0];
            missionArray[2] = CurrentSubMission[1];
            missionArray[3] = CurrentSubMission[2];

            ES2.Save<MissionModel>(missionArray, "Mission");
            PlayerPrefs.SetString(timePersistenceKey, DateTime.Now.ToString());
        }

        /// <summary>
        /// The same trigger is offered to the main mission and then to every sub slot. triggerValue
        /// is the amount added, 1 by default.
        /// </summary>
        public void TriggerMission(MissionData.ObjectiveType objectiveType, float triggerValue = 1)
        {
            triggerMainMission(objectiveType, triggerValue);
            triggerSubMission(objectiveType, triggerValue);
        }

        /// <summary>
        /// Progress is added only to an uncleared MAIN_MISSION with a matching objective, so the
        /// success event fires once, on the call that crosses the target. With target 5 and
        /// progress 4, a trigger of 1 reaches 5 and succeeds; later triggers return early.
        /// </summary>
        private void triggerMainMission(MissionData.ObjectiveType objectiveType, float triggerValue = 1)
        {
            if (CurrentMainMission.Data.Type != MissionData.MissionType.MAIN_MISSION)
            {
                return;
            }
            else if (CurrentMainMission.IsClear())
            {
                return;
            }
            else
            {
                if (CurrentMainMission.Data.Objective == objectiveType)
                {
                    CurrentMainMission.Progress.CurrentProgress += triggerValue;
                    sendMissionChangedEvent(MissionSlot.MainMission, CurrentMainMission);

                    if (CurrentMainMission.IsClear())
                    {
                        sendMissionSuccessEvent(MissionSlot.MainMission, CurrentMainMission);
                    }
                }
            }
        }

        /// <summary>
        /// Null, cleared and non-SUB_MISSION slots are skipped, so waiting slots advance only
        /// through time or skipping.
        /// </summary>
        private void triggerSubMission(MissionData.ObjectiveType objectiveType, float triggerValue = 1)
        {
            for (int i = 0; i < CurrentSubMission.Count; i++)
            {
                if (CurrentSubMission[i] == null)
                    continue;

                if (CurrentSubMission[i].IsClear())
                    continue;

                if (CurrentSubMission[i].Data.Type != MissionData.MissionType.SUB_MISSION)
                    continue;

                if (CurrentSubMission[i].Data.Objective == objectiveType)
                {
                    CurrentSubMission[i].Progress.CurrentProgress += triggerValue;
                    sendMissionChangedEvent((MissionSlot)i, CurrentSubMission[i]);

                    if (CurrentSubMission[i].IsClear())
                    {
                        sendMissionSuccessEvent((MissionSlot)i, CurrentSubMission[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Handles the skip event. A waiting slot gets its whole trigger value added, so 1200 of
        /// 3600 becomes 4800; it then clears and is redrawn at once. Any other slot is swapped for
        /// a new one-hour waiting mission.
        /// </summary>
        public void SkipMission(MissionSlot missionSlot)
        {
            int id = (int)missionSlot;

            if (CurrentSubMission[id].Data.Objective == MissionData.ObjectiveType.WAITING)
            {
                CurrentSubMission[id].Progress.CurrentProgress += CurrentSubMission[id].Data.triggerValue;
                sendMissionChangedEvent((MissionSlot)id, CurrentSubMission[id]);

                if (CurrentSubMission[id].IsClear())
                {
                    CurrentSubMission[id] = RegenerateSubMission(CurrentSubMission[id].id, CurrentSubMission[id]);
                    sendMissionWaitingDoneEvent(CurrentSubMission[id]);
                }
            }
            else
            {
                GenerateWaitingMission(id, WaitingTime);
            }
        }

        /// <summary>
        /// Same as the non-waiting branch of SkipMission, by slot index.
        /// </summary>
        public void SkipSubMission(int missionId)
        {
            GenerateWaitingMission(missionId, WaitingTime);
        }

        /// <summary>
        /// Same as the waiting branch of SkipMission, but it does not check the objective: adding
        /// the full trigger value clears whatever mission the slot holds.
        /// </summary>
        public void SkipWaitingMission(int missionId)
        {
            CurrentSubMission[missionId].Progress.CurrentProgress += CurrentSubMission[missionId].Data.triggerValue;
            sendMissionChangedEvent((MissionSlot)missionId, CurrentSubMission[missionId]);

            if (CurrentSubMission[missionId].IsClear())
            {
                CurrentSubMission[missionId] = RegenerateSubMission(CurrentSubMission[missionId].id, CurrentSubMission[missionId]);
                sendMissionWaitingDoneEvent(CurrentSubMission[missionId]);
            }
        }

        /// <summary>
        /// Moves on to the next main mission only once the current one is cleared; rewards are
        /// granted in _OnMissionRewardClaim.
        /// </summary>
        public void ClaimMainMissionRewards()
        {
            if (CurrentMainMission.IsClear())
            {
                RegenerateMainMission();
            }
        }

        /// <summary>
        /// A cleared slot is redrawn and then at once replaced by a waiting mission, which frees
        /// the drawn objective again. Listeners see the drawn mission's generated event before the
        /// waiting mission's changed event.
        /// </summary>
        public void ClaimSubMissionRewards(int missionId)
        {
            if (CurrentSubMission[missionId].IsClear())
            {
                RegenerateSubMission(missionId, CurrentSubMission[missionId]);
                GenerateWaitingMission(missionId, WaitingTime);
            }
        }

        /// <summary>
        /// Both reward columns are passed to the player as stored, including a second reward with
        /// value 0. The slot then advances as in the Claim methods, and analytics receives the
        /// mission id and whether it was the main mission.
        /// </summary>
        private void _OnMissionRewardClaim(MissionSlot slot, MissionModel model)
        {
            GameManager.Instance.player.ClaimReward(model.Data.rewardType1, model.Data.rewardValue1);
            GameManager.Instance.player.ClaimReward(model.Data.rewardType2, model.Data.rewardValue2);

            if (slot == MissionSlot.MainMission)
            {
                if (CurrentMainMission.IsClear())
                {
                    RegenerateMainMission();
                }
            }
            else
            {
                if (CurrentSubMission[(int)slot].IsClear())
                {
                    RegenerateSubMission((int)slot, CurrentSubMission[(int)slot]);
                    GenerateWaitingMission((int)slot, WaitingTime);
                }
            }

            AnalyticsSender.Instance.FinishMissionEvent(model.Data.missionID, slot == MissionSlot.MainMission);
        }

        /// <summary>
        /// Waiting slots are excluded, so only a cleared main mission or a cleared non-waiting sub
        /// mission counts.
        /// </summary>
        public bool IsThereAnyMissionCompleted()
        {
            if (CurrentMainMission.IsClear())
            {
                return true;
            }

            for (int i = 0; i < CurrentSubMission.Count; i++)
            {
                if (CurrentSubMission[i].Data.Objective != MissionData.ObjectiveType.WAITING)
                {
                    if (CurrentSubMission[i].IsClear())
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
