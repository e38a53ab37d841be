/*
 * A countdown that fires onTimer once after length seconds of real time, unaffected by
 * Time.timeScale. A startTime of -1 means stopped, and the owner must call OnUpdate regularly
 * because nothing else checks for expiry.
 */
using UnityEngine;

namespace BitStrap
{
	[System.Serializable]
	public class Timer
	{
		public float length = 1f;
		public SafeAction onTimer = new SafeAction();

		private float startTime = -1f;

		public Timer() { }

		public Timer(float length)
		{
			this.length = length;
		}

		public static float CurrentTime
		{
			get
			{
				return Time.realtimeSinceStartup;
			}
		}

		public float RemainingTime
		{
			get
			{
				return startTime < 0f ? 0f : Mathf.Clamp(startTime + length - CurrentTime, 0f, length);
			}
		}

		public float Progress
		{
			get
			{
				return startTime < 0f ? 1f : Mathf.InverseLerp(0f, length, CurrentTime - startTime);
			}
		}

		public bool IsRunning
		{
			get
			{
				return startTime >= 0f;
			}
		}

		public void OnUpdate()
		{
			if (startTime < 0f) {
				return;
			}

			if (CurrentTime >= startTime + length) {
				// Cleared before the callback, so a handler can call Start to run the timer again.
				startTime = -1;
				onTimer.Call();
			}
		}

		public void Stop()
		{
			startTime = -1f;
		}

		public void Start()
		{
			startTime = CurrentTime;
		}
	}
}
