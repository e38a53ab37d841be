using UnityEngine;
using System;

namespace SSBall
{
	// Data class that stores Mission information
	[Serializable]
	public class MissionModel
	{
		/// <summary>
		/// Sub slot index 0..2, or -1 for the main mission.
		/// </summary>
		public int id;
		public MissionData Data;
		public MissionProgress Progress;

		/// <summary>
		/// Initializes a new instance of the <see cref="SSBall.MissionModel"/> class.
		/// </summary>
		/// <param name="data">Data.</param>
		/// <param name="progress">Progress.</param>

		public MissionModel(MissionData data, MissionProgress progress)
		{
			Data = data;
			Progress = progress;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SSBall.MissionModel"/> class.
		/// </summary>
		/// <param name="id">Identifier.</param>
		/// <param name="data">Data.</param>
		/// <param name="progress">Progress.</param>
		public MissionModel(int id, MissionData data, MissionProgress progress)
			: this(data, progress)
		{
			this.id = id;
		}

		/// <summary>
		/// Clear once progress reaches the target. Progress 3 against a target of 3 is clear, and a
		/// target of 0 is clear from the start.
		/// </summary>
		public bool IsClear()
		{
			return Progress.CurrentProgress >= Data.triggerValue;
		}

		public void Reset(int progress = 0)
		{
			Progress.CurrentProgress = progress;
		}

		/// <summary>
		/// Empty hooks for subclasses to override.
		/// </summary>
		public virtual void AddListener()
		{

		}

		public virtual void RemoveListener()
		{

		}
	}
}
