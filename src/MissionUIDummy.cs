/*
 * Mission panel that reacts to MissionManager's static events: a newly generated mission hides its
 * completion marker, and a succeeded mission shows the marker and flashes an indicator for two
 * seconds. The panel is toggled by the Y key or by GameEventsManager's toggle event. Subscriptions
 * are added in OnEnable and removed in OnDisable, so a disabled panel receives no mission events.
 */
using UnityEngine;
using System.Collections;
using SSBall;

public class MissionUIDummy : MonoBehaviour
{
    public GameObject mainComplete;
    public GameObject[] subComplete;

    public GameObject[] skip;
    public GameObject[] ads;

    public GameObject[] indicator;

    public GameObject panel;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Y))
        {
            panel.SetActive(!panel.activeSelf);
        }
    }

    public void ToggleMission() {
        panel.SetActive(!panel.activeSelf);
    }

    void OnEnable()
    {
        GameEventsManager.OnToggleMission += ToggleMission;
        MissionManager.OnMissionGeneratedEvent += onMissionGeneratedEvent;
        MissionManager.OnMissionSuccessEvent += onMissionSuccessEvent;
    }

    void OnDisable()
    {
        GameEventsManager.OnToggleMission -= ToggleMission;
        MissionManager.OnMissionGeneratedEvent -= onMissionGeneratedEvent;
        MissionManager.OnMissionSuccessEvent -= onMissionSuccessEvent;
    }

    void onMissionGeneratedEvent(MissionSlot slot, MissionModel mission)
    {
        if (mission.Data.Type == MissionData.MissionType.MAIN_MISSION)
        {
            mainComplete.SetActive(false);
        }

        if (mission.Data.Type == MissionData.MissionType.SUB_MISSION)
        {
            // Sub missions index subComplete by their id, which MissionManager sets to the slot
            // number 0..2, so the array needs at least three entries.
            subComplete[mission.id].SetActive(false);
        }
    }

    void onMissionSuccessEvent(MissionSlot slot, MissionModel mission)
    {
        if (mission.Data.Type == MissionData.MissionType.MAIN_MISSION)
        {
            mainComplete.SetActive(true);
            // The main mission flashes indicator 0; a sub mission flashes the indicator at its
            // slot id.
            StartCoroutine(ShowIndicator(0));
        }

        if (mission.Data.Type == MissionData.MissionType.SUB_MISSION)
        {
            subComplete[mission.id].SetActive(true);
            StartCoroutine(ShowIndicator(mission.id));
        }
    }

    /// <summary>
    /// Turns the indicator on, then off again after two seconds of scaled game time.
    /// </summary>
    IEnumerator ShowIndicator(int missionId)
    {
        indicator[missionId].SetActive(true);
        yield return new WaitForSeconds(2f);
        indicator[missionId].SetActive(false);
    }
}
