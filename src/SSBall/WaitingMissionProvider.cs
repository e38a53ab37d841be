/*
 * Both overloads return the data manager's waiting mission data and ignore any argument;
 * Initialize only reports success to an optional callback.
 */
using System;

namespace SSBall
{
	[Serializable]
	public class WaitingMissionProvider : IMissionProvider
	{
		public void Initialize(Action<bool> isSuccess = null)
		{
			if (isSuccess != null)
				isSuccess(true);
		}

		public MissionData GenerateMissionModel(MissionData missionData)
		{
			return MissionDataManager.Instance.GetWaitingMissionData();
		}

		public MissionData GenerateMissionModel()
		{
			return MissionDataManager.Instance.GetWaitingMissionData();
		}
	}
}
