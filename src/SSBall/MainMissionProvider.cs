/*
 * Picks the main mission that follows a given one. With no previous mission, or one that is not a
 * main mission, it starts at number 1. Otherwise it asks for number id + 1, and past the last
 * number it falls back to the length minus 7.
 */
using SSBall;
using System;

namespace SSBall
{
    [Serializable]
    public class MainMissionProvider : IMissionProvider
    {
        public void Initialize(Action<bool> isSuccess = null)
        {

        }

        public MissionData GenerateMissionModel(MissionData mission)
        {
            if (mission == null)
            {
                return MissionDataManager.Instance.GetMainMissionData(1);
            }
            else
            {
                if(mission.Type != MissionData.MissionType.MAIN_MISSION)
                {
                    return MissionDataManager.Instance.GetMainMissionData(1);
                }
                else
                {
                    // For example, with a length of 30, id 12 gives number 13, while id 30 gives
                    // 31 > 30 and so returns number 23.
                    if(mission.id + 1 > MissionDataManager.Instance.GetMainMissionLength())
                    {
                        return MissionDataManager.Instance.GetMainMissionData(MissionDataManager.Instance.GetMainMissionLength() - 7);
                    }
                    else
                    {
                        return MissionDataManager.Instance.GetMainMissionData(mission.id + 1);
                    }
                }
            }
        }
    }
}
