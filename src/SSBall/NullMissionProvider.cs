/*
 * Returns whatever MissionData sits in its data field and ignores the argument; unless something
 * assigns data, it returns null.
 */
using System;

namespace SSBall
{
    [Serializable]
    public class NullMissionProvider : IMissionProvider
    {
        public MissionData data;

        public void Initialize(Action<bool> isSuccess = null)
        {
            if (isSuccess != null)
                isSuccess(true);
        }

        public MissionData GenerateMissionModel(MissionData mission)
        {
            return data;
        }
    }
}
