/*
 * Runs the shrinking-target challenge as a state control. OnEnter takes the Data when given,
 * creates a fresh Progress and starts every target. Each target reports a hit or miss to
 * onControl, and Update counts elapsed time against the timeout. Hitting every configured target
 * sends SUCCESS; a miss or the timeout stops all configured targets and sends FAILED. isExit keeps
 * Update from acting after either.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SSBall
{
	/// <summary>
	/// Shrinking-target challenge. Each target gets its own PlayData and reports back through
	/// onControl; one miss or the timeout ends the run.
	/// </summary>
	public class StateShrinkingTap : BaseStateControl
	{
		#region Private Properties

		[SerializeField]
		Data data;
		[SerializeField]
		Progress progress;
		[SerializeField]
		StateShrinkingTapIndicator indicator;
		[SerializeField]
		ShrinkingTapReaction reaction;

		[SerializeField]
		List<ShrinkingTapCommunicator> shrinkingObjectList;

		List<int> availableId = new List<int>();

		#endregion

		#region System Methods
		public override void OnEnter(object customData)
		{
			// When customData is not a Data, the inspector-set or previous data stays in use.
			if(customData is Data)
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

		#region Private Methods

		void resetProgress()
		{
			progress.currentDataIndex = 0;

			indicator.Change(data, progress);

			gameObject.SetActive(true);

			initShrinking();
		}
		void initShrinking()
		{
			// Loops over every target object, not over playData: objects past playData.Count are
			// hidden, yet StartShrinking is still called on them.
			for (int shrinkingObjectIndex = 0, shrinkingObjectSize = shrinkingObjectList.Count; shrinkingObjectIndex < shrinkingObjectSize; shrinkingObjectIndex++)
			{
				if (shrinkingObjectIndex < data.playData.Count)
				{
					shrinkingObjectList[shrinkingObjectIndex].Init(shrinkingObjectIndex, data.playData[shrinkingObjectIndex]);
				}
				else
				{
					shrinkingObjectList[shrinkingObjectIndex].Hide();
				}
				shrinkingObjectList[shrinkingObjectIndex].StartShrinking(onControl);
			}

			// Cleared after all targets have started, so Update can time out this run.
			isExit = false;
		}

		void onControl(ShrinkingTapCommunicator result)
		{
			// After success, further target reports are ignored.
			if (progress.isCompleted)
				return;

			result.StopResizer();
			ResizingTrigger.ResultType resultType = result.GetResult();

			if (resultType == ResizingTrigger.ResultType.HIT)
			{
				// The index counts hits; with 3 targets, the third hit makes it 3, which reaches
				// playData.Count and completes the run.
				progress.currentDataIndex++;
				result.Correct();
				reaction.Success();
				result.StopShrinking();

				if (progress.currentDataIndex >= data.playData.Count)
				{
					progress.isCompleted = true;
					SendCallbackEvent(new ControlResult(ID, ControlResult.ControlResultType.SUCCESS));
					AudioManager.PlaySound(AudioManager.AudioName.SFX_ShrinkingSuccess);
					isExit = true;
				}
				else
				{
					SendCallbackEvent(new ControlResult(ID, ControlResult.ControlResultType.NEXT_STEP));
				}
			}
			else
			{
				// Stops each configured target; hidden objects past playData.Count are not
				// touched.
				for (int shrinkingObjectIndex = 0; shrinkingObjectIndex < data.playData.Count; shrinkingObjectIndex++)
				{
					shrinkingObjectList[shrinkingObjectIndex].StopShrinking();
				}
				result.Incorrect();
				SendCallbackEvent(new ControlResult(ID, ControlResult.ControlResultType.FAILED));
				AudioManager.PlaySound(AudioManager.AudioName.SFX_ShrinkingFail);
				isExit = true;

			}

			indicator.Change(progress);
		}

		#endregion

		#region Unity CallBacks
		void Update()
		{
			if (progress.isCompleted)
				return;

			// With statusToTimeOut 10, FAILED fires on the first frame where the total reaches 10
			// s, and the time is clamped to 10 so the label reads 0.
			progress.currentTime += Time.deltaTime;

			if (progress.currentTime >= data.statusToTimeOut && !isExit)
			{
				isExit = true;

				progress.currentTime = data.statusToTimeOut;

				// Every configured target is stopped, as on a miss: the index counts hits, not the
				// target still shrinking.
				for (int shrinkingObjectIndex = 0; shrinkingObjectIndex < data.playData.Count; shrinkingObjectIndex++)
				{
					shrinkingObjectList[shrinkingObjectIndex].StopShrinking();
				}
				indicator.Change(progress);
				SendCallbackEvent(new ControlResult(ID, ControlResult.ControlResultType.FAILED));
			}
			else if (!isExit)
			{
				// Once isExit is set by a miss or by the timeout, Update stops refreshing the
				// indicator.
				indicator.Change(progress);
			}
		}
		#endregion

		#region Entity
		[System.Serializable]
		public class Data
		{
			public int chance = 3;
			public float statusToTimeOut = 10f;
			public List<PlayData> playData = new List<PlayData>();

			public Data()
			{

			}

			public Data(int chance, float statusToTimeOut, List<PlayData> playData)
			{
				this.chance = chance;
				this.statusToTimeOut = statusToTimeOut;
				this.playData = playData;
			}
		}

		/// <summary>
		/// Settings for one target, passed to its Init; the entry count is also the number of hits
		/// needed to succeed.
		/// </summary>
		[System.Serializable]
		public class PlayData
		{
			public float delay = 0f;
			public float duration = 1f;
			public Vector3 scaleFrom = Vector3.one;
			public Vector3 scaleTo = Vector3.zero;
			public Vector3 position = Vector3.zero;

			public PlayData()
			{

			}

			public PlayData(float duration, Vector3 from, Vector3 to, Vector3 position, float delay)
			{
				this.duration = duration;
				scaleFrom = from;
				scaleTo = to;
				this.position = position;
				this.delay = delay;
			}
		}

		[System.Serializable]
		public class Progress
		{
			public int wrongControl = 0;
			public int currentDataIndex = 0;
			public bool isCompleted = false;
			public float currentTime = 0;
		}
		#endregion
	}
}
