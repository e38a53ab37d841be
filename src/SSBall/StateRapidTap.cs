/*
 * Runs the rapid-tap control. Each tap whose GetTimeClick is at most minClickTime adds addedStatus
 * to a meter, and Update drains decreaseStatusValue every frame. Reaching statusToWin sends
 * SUCCESS, and reaching statusToTimeOut first sends FAILED. OnEnter subscribes to the tap service,
 * resets Progress, starts the communicator and a background sound, and sets the training music
 * group's volume to 0. OnExit sets that volume to 0.25 and passes StopSound as the callback. After
 * a result, isCompleted or isExit stops further taps.
 */
using UnityEngine;
using ArabicSupport;
using DarkTonic.MasterAudio;
namespace SSBall
{
	public class StateRapidTap : BaseStateControl
    {
        [System.Serializable]
        public class Data : MessageModel
        {
            /// <summary>
            /// The parameterless constructor keeps these initializers, so minClickTime and
            /// addedStatus are 2.0. The other constructor defaults them to 0.2 and 0.75.
            /// </summary>
            public float minClickTime = 2.0f;
            public float addedStatus = 2.0f;
            public float decreaseStatusValue = 0.05f;
            public float statusToWin = 10.0f;
            public float statusToTimeOut = 10.0f;

            public Data()
            {

            }

            public Data(float _minClickTime = 0.2f, float _addedStatus = 0.75f, float _decreaseStatusValue = 0.05f, float _statusToWin = 10.0f, float _statusToTimeOut = 10.0f)
            {
                minClickTime = _minClickTime;
                addedStatus = _addedStatus;
                decreaseStatusValue = _decreaseStatusValue;
                statusToWin = _statusToWin;
                statusToTimeOut = _statusToTimeOut;
            }
        }

        [System.Serializable]
        public class Progress
        {
            public bool isCompleted;
            public float currentStatus;
            public float currentTime;

            public Progress()
            {
                currentStatus = 0f;
                currentTime = 0f;
                isCompleted = false;
            }
        }

        //PRIVATE
        [SerializeField] Data data;
        [SerializeField] Progress progress;

        [SerializeField] StateRapidTapIndicator indicator;
        [SerializeField] RapidTapCommunicator rapidTapCommunicator;


        /// <summary>
        /// Handle of the background sound played in OnEnter, kept so StopSound can stop that
        /// instance.
        /// </summary>
        PlaySoundResult sfxBack;
        PlaySoundResult sfxPitch;
        #region API

        public override void OnEnter(object customData)
        {
            ControlService.Tap.onTapHandler += onTap;
            if (customData is Data)
            {
                data = (Data)customData;
            }
            progress = new Progress();
            indicator.Change(data, progress);
            gameObject.SetActive(true);

            rapidTapCommunicator.Init(0);
            sfxBack = AudioManager.PlaySound(AudioManager.AudioName.SFX_QTE_RapidTapBack);
            AudioManager.Instance.SetVolume(AudioManager.AudioGroupName.BGM_TRAINING, 0.0f, 0.8f, null);
            AudioManager.ChangePitch(AudioManager.AudioName.SFX_QTE_RapidTapPitch, 1f);
            // Clearing isExit lets taps and the drain run again after an earlier round ended on
            // timeout.
            isExit = false;
        }

        public override void OnExit()
        {
            base.OnExit();
            ControlService.Tap.onTapHandler -= onTap;
            indicator.Hide();
            AudioManager.Instance.SetVolume(AudioManager.AudioGroupName.BGM_TRAINING, 0.25f, 0.0f, StopSound);
            gameObject.SetActive(false);
            

        }
        void StopSound()
        {
            AudioManager.StopSound(sfxBack);
        }

        public override ControlType ID
        {
            get
            {
                return ControlType.TAP;
            }
        }

        #endregion

        #region API Callback

        void onTap(ITapResult result)
        {
            if (progress.isCompleted || isExit)
            {
                return;
            }
            // A tap slower than minClickTime adds nothing. Example: with 0.75 per tap and
            // statusToWin 10, at least 14 fast taps are needed, since 14 × 0.75 = 10.5.
            if (result.GetTimeClick <= data.minClickTime)
            {
                // fast enough
                progress.currentStatus += data.addedStatus;
                indicator.Change(progress);
                rapidTapCommunicator.Tap();
                performWhenTargetReached();
            }
            // Pitch follows elapsed time, not the meter: it is 1 at the start and 2.5 at the
            // limit. Example: 5 of 10 seconds gives 1.5 × 0.5 + 1 = 1.75.
            AudioManager.ChangePitch(AudioManager.AudioName.SFX_QTE_RapidTapPitch, (1.5f * progress.currentTime/data.statusToTimeOut)+1);
        }
        #endregion

        void performWhenTargetReached()
        {
            if (progress.currentStatus >= data.statusToWin)
            {
                progress.isCompleted = true;
                // The meter is clamped so the progress bar stops at exactly full.
                progress.currentStatus = data.statusToWin;
                rapidTapCommunicator.Correct();
                indicator.Change(progress);
                SendCallbackEvent(new ControlResult(ID, ControlResult.ControlResultType.SUCCESS));
            }
        }

        void Update()
        {
            if (progress.isCompleted)
            {
                return;
            }
            progress.currentTime += Time.deltaTime;
            // The !isExit check sends FAILED only once; after that, Update still adds time but
            // neither branch runs.
            if (progress.currentTime >= data.statusToTimeOut && !isExit)
            {
                isExit = true;
                progress.currentTime = data.statusToTimeOut;
                indicator.Change(progress);
                SendCallbackEvent(new ControlResult(ID, ControlResult.ControlResultType.FAILED));
            }
            else if(!isExit)
            {
                //decrease currentStatus value
                progress.currentStatus -= data.decreaseStatusValue;
                // The drain is subtracted once per frame, so at 60 frames per second the default
                // 0.05 removes 3 a second. The floor at 0 keeps the meter from going negative.
                if (progress.currentStatus < 0f)
                {
                    progress.currentStatus = 0f;
                }
                indicator.Change(progress);
            }
        }
    }
}
