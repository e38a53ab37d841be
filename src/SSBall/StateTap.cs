/*
 * Runs the slider challenge as a state control. OnEnter subscribes to ControlService taps and
 * starts the slider from the first PlayData. A tap while the slider reports IsTrigger advances to
 * the next entry; any other tap resets the slider and counts as wrong. The run ends with SUCCESS
 * after the last entry, or with FAILED when wrong taps reach chance or the timeout passes. OnExit
 * removes the tap handler.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SSBall
{
	public class StateTap : BaseStateControl
	{
		#region Private Properties

		[SerializeField]
		Data data;
		[SerializeField]
		Progress progress;
		[SerializeField]
		StateTapIndicator indicator;
		[SerializeField]
		AutoSlider sliderBar;
		[SerializeField]
		TapCommunicator tapCommunicator;

		#endregion

		#region System Methods
		public override void OnEnter(object customData)
		{
			// The handler stays on this static event until OnExit runs.
			ControlService.Tap.onTapHandler += onTap;
			
			if (customData is Data)
			{
				data = (Data)customData;
			}

			progress = new Progress();

			indicator.Change(data, progress);

			gameObject.SetActive(true);

			// Uses entry 0, so playData must not be empty.
			sliderBar.Init(0.5f, data.playData[progress.currentDataIndex].speed, data.playData[progress.currentDataIndex].areaPercentage, data.playData[progress.currentDataIndex].areaPosition, true);
			sliderBar.StartMove();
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
				if (sliderBar.IsTrigger)
				{
					// With 3 entries, on-target taps move the index to 1 and 2 with NEXT_STEP, and
					// the third reaches 3 and sends SUCCESS.
					progress.currentDataIndex++;

					if (progress.currentDataIndex >= data.playData.Count)
					{
						progress.isCompleted = true;
						tapCommunicator.Correct();
						SendCallbackEvent(new ControlResult(ID, ControlResult.ControlResultType.SUCCESS));
					}
					else
					{
						// The next entry's speed, area size and area position replace the slider's
						// current ones.
						sliderBar.ChangeData(data.playData[progress.currentDataIndex].speed, data.playData[progress.currentDataIndex].areaPercentage, data.playData[progress.currentDataIndex].areaPosition);
						SendCallbackEvent(new ControlResult(ID, ControlResult.ControlResultType.NEXT_STEP));
					}
					indicator.Change(progress);
				}
				else
				{
					// Restarts the slider bar
					sliderBar.RepositionMoveObject(0);

					tapCommunicator.Incorrect();
					// WRONG goes out for every miss; the miss that brings wrongControl up to
					// chance also sends FAILED.
					SendCallbackEvent(new ControlResult(ID, ControlResult.ControlResultType.WRONG));

					progress.wrongControl++;
					indicator.Change(progress);
					if (progress.wrongControl >= data.chance)
					{
						progress.isCompleted = true;
						SendCallbackEvent(new ControlResult(ID, ControlResult.ControlResultType.FAILED));
					}
				}
			}
		}

		#endregion

		#region Unity CallBacks
		void Update()
		{
			if (progress.isCompleted)
				return;

			progress.currentTime += Time.deltaTime;

			// The time is clamped so the label shows 0, and FAILED is sent once because
			// isCompleted stops later frames.
			if (progress.currentTime >= data.statusToTimeOut)
			{
				progress.currentTime = data.statusToTimeOut;
				progress.isCompleted = true;
				SendCallbackEvent(new ControlResult(ID, ControlResult.ControlResultType.FAILED));
			}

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
			public float speed = 2f;

			/// <summary>
			/// Range limits only the inspector slider; constructed values are not checked.
			/// </summary>
			[Range(0, 1)]
			public float areaPercentage = 0.2f;
			[Range(0, 1)]
			public float areaPosition = 0.5f;

			public PlayData()
			{

			}

			public PlayData(float _speed, float _areaPercentage, float _areaPosition)
			{
				speed = _speed;
				areaPercentage = _areaPercentage;
				areaPosition = _areaPosition;
			}
		}

		[System.Serializable]
		public class Progress
		{
			public int currentDataIndex = 0;
			public int wrongControl = 0;
			public float currentTime = 0;
			public bool isCompleted = false;
		}
		#endregion
	}
}
