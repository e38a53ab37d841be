/*
 * Shows a pre-match fixture list the first time the window opens. Show sends a SHOW_MATCH_TABLE
 * message with the pre-match data for the player's current team, and this window's own listener
 * rebuilds a grid of pooled UIMatchup rows from it. The Start button is disabled whenever the
 * window is enabled or disabled, and it is turned on only once the show transition completes.
 * Listeners for the message and for onShowComplete are added in OnEnable and removed in OnDisable,
 * so the window reacts only while active.
 */
using System.Collections.Generic;
using Soccer.Tournament;
using Soccer.ui.generic;
using zentemex.ui.ngui.extensions;
using PathologicalGames;
using com.ootii.Messages;
using UnityEngine;
using zentemex.ui.ngui;
using com.kleberswf.lib.core;
using AI = AdvancedInspector;

public class UIPrematchWindow : UIToggledWindow {
    [AI.Group("Teams")]
    [AI.DontAllowSceneObject]
    public UIMatchup UiMatchupPrefab;
    [AI.Group("Teams")]
    public UIGrid grid;
    [AI.Group("Display")]
    public UILabel labelLeagueName;
    [AI.Group("Display")]
    public UISprite spriteLeague;
    [AI.Group("Display")]
    public UIButton buttonStart;

    private List<TeamData> _teams;
    private SpawnPool _uiPrematchupPool;
    private bool _isDataInit;

    protected override void Awake () {
        base.Awake();
        _CreatePrematchupPool(10);
    }

    private void OnEnable() {
        buttonStart.isEnabled = false;
        onShowComplete += _OnShowComplete;
        MessageDispatcher.AddListener("SHOW_MATCH_TABLE", _OnShowMatchTable, true);
    }
    private void OnDisable() {
        buttonStart.isEnabled = false;
        onShowComplete -= _OnShowComplete;
        MessageDispatcher.RemoveListener("SHOW_MATCH_TABLE", _OnShowMatchTable, true);
    }

    private void _OnShowComplete(UIWindow window) {
        buttonStart.isEnabled = true;
    }

    private void _OnShowMatchTable(IMessage message) {
        Reset();
        var matchData = (MatchFixtureData) message.Data;
        labelLeagueName.text = matchData.TournamentName ;
        var matches = matchData.Matches;
        var leagueName = matchData.TournamentName.Replace(" ", "_");

        // Uses the same underscore-for-space sprite naming as the post-match table, taken from the
        // ItemAtlas.
        spriteLeague.SetSprite("league/" + leagueName, Singleton<AtlasManager>.Instance.dictionary["ItemAtlas"]);

        for (int i = 0; i < matches.Count; i++) {
            FixtureMatch match = matches[i];
            // Even-index rows are flagged for UIMatchup, alternating from row 0.
            _SpawnPrematchup(match.HomeTeamName, match.AwayTeamName, i%2 == 0);
        }

        grid.Reposition();
    }

    public override void Show() {
        // base.Show activates the object, which runs OnEnable and registers both listeners before
        // the message below is sent and before ShowComplete fires.
        base.Show();

        // _isDataInit makes the table load only once per instance; later shows keep the rows built
        // the first time.
        if (!_isDataInit) {
            MessageDispatcher.SendMessage(this,
                "SHOW_MATCH_TABLE",
                TournamentController.GetPreMatchData(Singleton<GameManager>.Instance.player.CurrentTeamName),
                0
            );
            _isDataInit = true;
        }
    }

    public void Reset() {
        grid.GetChildList().Clear();
        // Must match the pool name created in _CreatePrematchupPool.
        PoolManager.Pools["UI_PREMATCHUP"].DespawnAll();
    }

    private void _CreatePrematchupPool(int preloadAmount = 10) {
        string poolName = "UI_PREMATCHUP";
        _uiPrematchupPool = PoolManager.Pools.Create(poolName);

        PrefabPool prefabPool = _uiPrematchupPool.GetPrefabPool(UiMatchupPrefab.transform);
        // Only adds a prefab pool when none exists for this prefab, preloading 10 rows from Awake
        // with no culling or cap.
        if (prefabPool == null) {
            prefabPool = new PrefabPool(UiMatchupPrefab.transform);
            prefabPool.preloadAmount = preloadAmount;
            prefabPool.preloadTime = false;
            prefabPool.cullDespawned = false;
            prefabPool.limitInstances = false;
            _uiPrematchupPool.CreatePrefabPool(prefabPool);
        }
    }

    private void _SpawnPrematchup(Team teamOne, Team teamTwo, bool isEven) {
        GameObject go = zentemex.ui.ngui.NGUIUtils.AddChildFromPool(
            grid.gameObject,
            UiMatchupPrefab.gameObject,
            _uiPrematchupPool
        );

        grid.AddChild(go.transform);
        UIMatchup matchup = go.GetComponent<UIMatchup>();
        matchup.SetMatchup(teamOne, teamTwo, isEven);
    }

    /// <summary>
    /// Resolves both names through TournamentData and hands the Team objects to the overload above.
    /// </summary>
    private void _SpawnPrematchup(string teamName1, string teamName2, bool isEven) {
        Team teamOne = TournamentData.GetTeamData(teamName1);
        Team teamTwo = TournamentData.GetTeamData(teamName2);
        _SpawnPrematchup(teamOne, teamTwo, isEven);
    }
}
