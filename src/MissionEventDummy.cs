/*
 * Fires the mission toggle event on every enable and every disable.
 */
using UnityEngine;

public class MissionEventDummy : MonoBehaviour
{
    public void OnEnable()
    {
        GameEventsManager.ToggleMission();
    }

    public void OnDisable()
    {
        GameEventsManager.ToggleMission();
    }
}
