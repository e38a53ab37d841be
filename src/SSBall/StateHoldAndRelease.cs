/*
 * Runs the hold-and-release control: a tap starts an AutoSlider moving, and the release is judged
 * by the slider's IsTrigger. OnEnter subscribes onTap to the shared tap service, takes Data from
 * customData when one is given, and starts a fresh Progress. onTap routes TAP to tapHandler and
 * RELEASE to releaseHandler. Update counts time toward statusToTimeOut. Every outcome goes out
 * through SendCallbackEvent, and the indicator is refreshed after each progress change.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using zentemex.ui.ngui;
namespace SSBall
{
    public class StateHoldAndRelease : BaseStateControl
    {
        /// <summary>
        /// chance is the number of wrong releases allowed before FAILED. speed and the two 0–1 area
        /// values configure the slider in OnEnter. statusToTimeOut is compared with the accumulated
        /// Time.deltaTime.
        /// </summary>
        [System.Serializable]
        public class Data
        {
            public int chance = 3;
            public float speed = 2.0f;
            [Range(0.0f, 1.0f)]
            public float areaPercentage = 0.2f;
            [Range(0.0f, 1.0f)]
            public float areaPosition = 0.5f;
            public float statusToTimeOut = 10.0f;

            public Data(int _chance, float _speed, float _areaPercentage, float _areaPosition, float _statusToTimeOut = 10.0f)
            {
                chance = _chance;
                speed = _speed;
                areaPercentage = _areaPercentage;
                areaPosition = _areaPosition;
                statusToTimeOut = _statusToTimeOut;
            }
        }

        [System.Serializable]
        public class Progress
        {
            public int wrongControl;
            public bool isTap;
            public float currentTime;
            public bool isCompleted;

            public Progress()
            {
                wrongControl = 0;
                isTap = false;
                currentTime = 0f;
                isCompleted = false;
            }
        }
        //PRIVATE
        [SerializeField] Data data;
        [SerializeField] Progress progress;

        [SerializeField] StateHoldAndReleaseIndicator indicator;
        [SerializeField] HoldAndReleaseReaction reaction;
        [SerializeField] AutoSlider sliderBar;

        #region API

        public override void OnEnter(object customData)
        {
            ControlService.Tap.onTapHandler += onTap;
            // When customData is not Data, the serialized inspector data is kept.
            if (customData is Data)
            {
                data = (Data)customData;
            }
            progress = new Progress();
            indicator.Change(data, progress);
            gameObject.SetActive(true);
            sliderBar.Init(data.speed, data.areaPercentage, data.areaPosition, false);
        }

        public override void OnExit()
        {
            base.OnExit();
            // Without this line, onTap would stay subscribed after exit, and each later OnEnter
            // would add another copy of it.
            ControlService.Tap.onTapHandler -= onTap;
            gameObject.SetActive(false);

        }

        public override ControlType ID
        {
            get
            {
                return ControlType.TAP;
            }
        }

        #endregion
        /// <summary>
        /// Treats the slider reaching 1 as a release, so holding until the end is judged like
        /// letting go.
        /// </summary>
        public void onValueChange()
        {
            if (sliderBar.GetMoveObject.value >= 1f)
            {
                releaseHandler();
            }
        }
        #region API Callback

        void onTap(ITapResult result)
        {
            if (result.GetTapType == TapType.TAP)
            {
                tapHandler();
            }

            if (result.GetTapType == TapType.RELEASE)
            {
                releaseHandler();
            }
        }

        #endregion

        #region Public Function
        #endregion

        #region Logic Function
        void tapHandler()
        {
            if (progress.isTap)
            {
                return;
            }
            progress.isTap = true;
            indicator.Change(progress);

            sliderBar.StartMove();
        }

        void releaseHandler()
        {
            // A release without an earlier tap does nothing, and that includes the onValueChange
            // call that follows a release.
            if (!progress.isTap)
            {
                return;
            }
            progress.isTap = false;
            sliderBar.StopMove();

            if (sliderBar.IsTrigger)
            {
                reaction.Correct();
                progress.isCompleted = true;
                SendCallbackEvent(new ControlResult(ID, ControlResult.ControlResultType.SUCCESS));
            }
            else
            {
                // Each miss sends WRONG and moves the slider back to 0. When misses reach chance,
                // FAILED follows on the same release. Example: with chance 3, the third miss sends
                // WRONG and then FAILED.
                sliderBar.RepositionMoveObject(0f);
                reaction.Incorrect();
                SendCallbackEvent(new ControlResult(ID, ControlResult.ControlResultType.WRONG));
                progress.wrongControl += 1;
                if (progress.wrongControl >= data.chance)
                {
                    SendCallbackEvent(new ControlResult(ID, ControlResult.ControlResultType.FAILED));
                }
            }
            indicator.Change(progress);
        }

        void Update()
        {
            if (progress.isCompleted)
            {
                return;
            }
            // Time runs until completion. At the limit it is clamped to statusToTimeOut, so the
            // remaining time reads 0.
            progress.currentTime += Time.deltaTime;
            if (progress.currentTime >= data.statusToTimeOut)
            {
                progress.currentTime = data.statusToTimeOut;
                SendCallbackEvent(new ControlResult(ID, ControlResult.ControlResultType.FAILED));
            }
            indicator.Change(progress);
        }

        #endregion
    }
}
