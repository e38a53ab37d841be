/*
 * Ignores the given mission and returns whatever sub mission data the data manager supplies on
 * each call.
 */
using System;

namespace SSBall
{
    [Serializable]
    public class SubMissionProvider : IMissionProvider
    {
        public void Initialize(Action<bool> isSuccess = null)
        {
        }

        public MissionData GenerateMissionModel(MissionData mission)
        {
            return MissionDataManager.Instance.GetSubMissionData();
        }
    }
}
