/*
 * Runs the sequence-tap control, where numbered buttons must be tapped in order within
 * statusToTimeOut. targetSetId picks one of three layouts with 4, 6 or 9 positions. initSequence
 * hides the extra buttons and gives the placed buttons shuffled IDs, so the numbers land in random
 * spots. Each button reports to onControl, which compares its ID with currentSequence and sends
 * NEXT_STEP, SUCCESS or FAILED. Update sends FAILED on timeout, and both kinds of failure disable
 * every placed button.
 */
using UnityEngine;
using System.Collections.Generic;
namespace SSBall
{
	public class StateSequenceTap : BaseStateControl
    {
        [System.Serializable]
        public class Data
        {
            public int chance;
            public float statusToTimeOut = 10.0f;
            public int targetSetId;

            public Data()
            {

            }

            public Data(int _chance, float _statusToTimeOut, int _targetSetId)
            {
                chance = _chance;
                statusToTimeOut = _statusToTimeOut;
                targetSetId = _targetSetId;
            }
        }

        [System.Serializable]
        public class Progress
        {
            public int currentSequence;
            public int wrongControl;
            public float currentTime;
            public bool isCompleted;

            public Progress()
            {
                currentSequence = 0;
                wrongControl = 0;
                currentTime = 0f;
                isCompleted = false;
            }
        }
        //PRIVATE
        [SerializeField] Data data;
        [SerializeField] Progress progress;

        [SerializeField] StateSequenceTapIndicator indicator;
        [SerializeField] List<SequenceTapCommunicator> sequenceObjectList;

        /// <summary>
        /// Pool of IDs not yet handed out in initSequence; each chosen ID is removed, so no two
        /// buttons share one.
        /// </summary>
        List<int> availableId = new List<int>();

        /// <summary>
        /// Holds the local positions for the three layouts: a diamond of 4, a 2-by-3 grid of 6 and
        /// a 3-by-3 grid of 9. data.targetSetId must be 0, 1 or 2, and sequenceObjectList needs at
        /// least as many entries as the chosen layout.
        /// </summary>
        Vector3[][] position = new Vector3[][]{
            new Vector3[]{ new Vector3(0,100,0), new Vector3(100,0,0), new Vector3(0,-100,0), new Vector3(-100,0 ,0)},
            new Vector3[]{ new Vector3(-70,100,0), new Vector3(70,100,0), new Vector3(-70,0,0), new Vector3(70,0,0), new Vector3(-70,-100,0), new Vector3(70,-100,0)},
            new Vector3[]{ new Vector3(-100,100,0), new Vector3(0,100,0), new Vector3(100,100,0), new Vector3(-100,0,0),new Vector3(0,0,0), new Vector3(100,0,0), new Vector3(-100,-100,0), new Vector3(0,-100,0), new Vector3(100,-100,0) } };
        #region API

        public override void OnEnter(object customData)
        {
            if (customData is Data)
            {
                data = (Data)customData;
            }
            progress = new Progress();
            resetProgress();
        }

        public override void OnExit()
        {
            base.OnExit();
            indicator.Hide();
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


        void resetProgress()
        {

            progress.currentSequence = 0;
            indicator.Change(data, progress);
            gameObject.SetActive(true);
            AudioManager.ResetSequenceTap();
            initSequence();
        }


        void initSequence()
        {
            int count = sequenceObjectList.Count;
            for (var a = 0; a < count; a++)
            {
                // Button indices inside the layout become the ID pool 0..n-1, and the rest are
                // hidden. Example: with 9 buttons and layout 0, the pool holds IDs 0–3 and buttons
                // 4–8 are hidden.
                if (a < position[data.targetSetId].Length)
                {
                    availableId.Add(a);
                }
                else
                {
                    sequenceObjectList[a].Hide();
                }
            }


            int index = 0;
            for (int i = 0; i < position[data.targetSetId].Length; i++)
            {
                // Random.Range with int arguments excludes the upper bound, so index always points
                // into the pool. Each pass removes the chosen ID, which produces a random
                // permutation.
                index = Random.Range(0, availableId.Count);
                sequenceObjectList[i].Init(availableId[index], onControl, position[data.targetSetId][i]);
                availableId.Remove(availableId[index]);
            }
            isExit = false;
        }

        void onControl(SequenceTapCommunicator result)
        {
            if (progress.isCompleted)
            {
                return;
            }
            // A tap is right only when the button's ID equals the number of buttons already
            // tapped. Example: after 1 and 2, currentSequence is 2, so only the button labelled 3
            // (ID 2) advances.
            if (progress.currentSequence == result.ID)
            {
                progress.currentSequence += 1;
                result.Correct();
                if (progress.currentSequence >= position[data.targetSetId].Length)
                {
                    progress.isCompleted = true;
                    SendCallbackEvent(new ControlResult(ID, ControlResult.ControlResultType.SUCCESS));
                    isExit = true;
                }
                else
                {
                    SendCallbackEvent(new ControlResult(ID, ControlResult.ControlResultType.NEXT_STEP));
                }
            }
            else
            {
                // One wrong tap ends the round: wrongControl rises, but FAILED is sent at once
                // whatever chance is, and every placed button is disabled.
                result.Incorrect();
                progress.wrongControl += 1;
                SendCallbackEvent(new ControlResult(ID, ControlResult.ControlResultType.FAILED));
                isExit = true;
                failedProgress();
            }
            indicator.Change(progress);
        }

        void failedProgress()
        {
            for (int i = 0; i < position[data.targetSetId].Length; i++)
            {
                sequenceObjectList[i].Disable();
            }
        }
        void Update()
        {
            if (progress.isCompleted)
            {
                return;
            }
            progress.currentTime += Time.deltaTime;
            // A timeout and a wrong tap both set isExit, so FAILED is sent at most once per round.
            // After SUCCESS, isCompleted stops Update altogether.
            if (progress.currentTime >= data.statusToTimeOut && !isExit)
            {
                isExit = true;
                progress.currentTime = data.statusToTimeOut;
                failedProgress();
                indicator.Change(progress);
                SendCallbackEvent(new ControlResult(ID, ControlResult.ControlResultType.FAILED));

            }
            else if (!isExit)
            {
                indicator.Change(progress);
            }
        }
    }
}
