/*
 * Debug-only MonoBehaviour whose methods are marked [Inspect] so they can be run by hand from the
 * inspector. They print the player's stats and equipment, run a cloud save or load, open the
 * starter-pack notification window, or leave the current match.
 */
using UnityEngine;
using com.kleberswf.lib.core;
using kia.ui.notification;
using AdvancedInspector;

public class DebugTest : MonoBehaviour {
    
    public UILoaderWindow loaderWindow;

	[Inspect]
    public void ShowStats()
    {
        // Prints one line per stat, the format PlayerStatsBoosts.ToString builds.
        Debug.Log(Singleton<GameManager>.Instance.player.StatsBoosts.ToString());
    }
    
    [Inspect]
    public void ShowEquipment()
    {
        Debug.Log(Singleton<GameManager>.Instance.player.Equipment.ToString());
    }
    
    [Inspect]
    public void CloudSave()
    {
        SaveManager.CloudSave(null);
    }

    [Inspect]
    public void CloudLoad()
    {
        SaveManager.CloudLoad(null);
    }

    [Inspect]
    public void ShowStarterPack()
    {
        // Windows are looked up by the enum member's name, so the id string must match the
        // registered window name.
        NotificationWindowController.instance.GetWindow(MainMenuNotificationController.WindowId.StarterPack.ToString()).Show();
    }

    [Inspect]
    public void ExitMatch()
    {
        MatchEventsManager.ExitMatch();
    }
}
