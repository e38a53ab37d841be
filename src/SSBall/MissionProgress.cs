/*
 * Holds a mission's accumulated progress as a float; a new one starts at zero.
 */
using UnityEngine;
using System;

namespace SSBall
{
	[Serializable]
	public class MissionProgress
	{
		public float CurrentProgress;

		public MissionProgress()
			: this(0)
		{

		}

		public MissionProgress(float currentProgress)
		{
			CurrentProgress = currentProgress;
		}
	}
}
