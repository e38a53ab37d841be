/*
 * Runs the sizing-bar challenge as a state control. OnEnter subscribes to ControlService taps,
 * sets up the bar from the first PlayData and starts it. A tap while the bar reports IsTrigger
 * counts as correct and loads the next PlayData; any other tap is wrong. The run ends with SUCCESS
 * after the last entry, or with FAILED when wrong taps reach chance or time runs out. OnExit
 * removes the tap handler.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SSBall
{
	public class StateSizingTap : BaseStateControl
	{
		#region Private Properties

		[SerializeField]
		Data data;
		[SerializeField]
		Progress progress;
		[SerializeField]
		StateSizingTapIndicator indicator;
		[SerializeField]
		SizingTapReaction reaction;

		[SerializeField]
		AutoSizing sizingBar;

		#endregion

		#region System Methods
		public override void OnEnter(object customData)
		{
			// This is a static event, so OnExit must run to remove the handler; entering twice
			// without exiting adds onTap twice.
			ControlService.Tap.onTapHandler += onTap;

			if (customData is Data)
			{
				data = (Data)customData;
			}

			progress = new Progress();

			indicator.Change(data, progress);

			gameObject.SetActive(true);

			// The index is 0 here, so playData must hold at least one entry.
			sizingBar.Init(data.playData[progress.currentDataIndex].speed, data.playData[progress.currentDataIndex].areaPercentage, 0, false);

			playSizing();
		}

		public override void OnExit()
		{
			base.OnExit();

			ControlService.Tap.onTapHandler -= onTap;

			gameObject.SetActive(false);
			indicator.Hide();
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

		void onTap(ITapResult result)
		{
			if (progress.isCompleted)
				return;

			// Only touch starts count; RELEASE events are ignored.
			if (result.GetTapType == TapType.TAP)
			{
				if (sizingBar.IsTrigger)
				{
					correctHandler();
				}
				else
				{
					wrongHandler();
				}
				
			}
		}

		void correctHandler()
		{
			// With 2 entries, the first correct tap moves to index 1 and sends NEXT_STEP; the
			// second reaches 2 and sends SUCCESS.
			progress.currentDataIndex++;

			if (progress.currentDataIndex >= data.playData.Count)
			{
				progress.isCompleted = true;
				reaction.Correct();
				SendCallbackEvent(new ControlResult(ID, ControlResult.ControlResultType.SUCCESS));
			}
			else
			{
				sizingBar.ChangeData(data.playData[progress.currentDataIndex].speed, data.playData[progress.currentDataIndex].areaPercentage, 0);
				SendCallbackEvent(new ControlResult(ID, ControlResult.ControlResultType.NEXT_STEP));
			}
			indicator.Change(progress);
		}

		void wrongHandler()
		{
			// Restarts the resizing bar
			sizingBar.RepositionMoveObject(0);

			reaction.Incorrect();
			// WRONG goes out for every miss, and the miss that reaches chance also sends FAILED
			// right after it.
			SendCallbackEvent(new ControlResult(ID, ControlResult.ControlResultType.WRONG));

			progress.wrongControl++;
			indicator.Change(progress);
			// With chance 1, the first miss ends the run.
			if (progress.wrongControl >= data.chance)
			{
				progress.isCompleted = true;
				SendCallbackEvent(new ControlResult(ID, ControlResult.ControlResultType.FAILED));
			}
		}

		#endregion

		/// <summary>
		/// A moving object at zero scale is reset and counted as a miss, until the run is finished.
		/// Unity's Vector3 == compares approximately, so a scale within about 1e-5 of zero also
		/// matches.
		/// </summary>
		public void onValueChange()
		{
			if (progress.isCompleted)
				return;

			if(sizingBar.GetMoveObject.transform.localScale == Vector3.zero)
			{
				restartSizing();
				wrongHandler();
			}
		}

		#region Unity CallBacks

		void playSizing()
		{
			sizingBar.StartMove();
		}

		void restartSizing()
		{
			sizingBar.RepositionMoveObject(0);
		}

		void Update()
		{
			if (progress.isCompleted)
				return;

			progress.currentTime += Time.deltaTime;

			// Clamped so the indicator shows 0 remaining rather than a negative value.
			if (progress.currentTime >= data.statusToTimeOut)
			{
				progress.currentTime = data.statusToTimeOut;
				progress.isCompleted = true;
				SendCallbackEvent(new ControlResult(ID, ControlResult.ControlResultType.FAILED));
			}

			// Also runs on the timeout frame, so the final values are displayed.
			indicator.Change(progress);
		}
		#endregion

		#region Entity
		[System.Serializable]
		public class Data
		{
			public int chance = 1;
			public float statusToTimeOut = 10f;
			public List<PlayData> playData = new List<PlayData>();

			public Data(int _chance, float _statusToTimeOut, List<PlayData> _playData)
			{
				chance = _chance;
				statusToTimeOut = _statusToTimeOut;
				playData = _playData;
			}
		}

		[System.Serializable]
		public class PlayData
		{
			public float speed;

			/// <summary>
			/// Range limits only the inspector slider; the constructor accepts any value.
			/// </summary>
			[Range(0.5f, 1f)]
			public float areaPercentage;

			public PlayData(float _speed, float _areaPercentage = 1f)
			{
				speed = _speed;
				areaPercentage = _areaPercentage;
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
