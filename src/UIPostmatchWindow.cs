/*
 * Fills a post-match results table when a SHOW_POSTMATCH_TABLE message arrives. Each fixture
 * becomes a pooled UIMatchup row in a grid, showing both teams and their scores under the
 * tournament name, league sprite and a sponsor logo. Awake creates the UI_POSTMATCHUP pool and
 * subscribes to the message, and OnDestroy unsubscribes. Rows are despawned back to the pool
 * before every refill, so repeated messages replace the table instead of appending to it.
 */
using System.Collections.Generic;
using Soccer.Tournament;
using Soccer.ui.generic;
using PathologicalGames;
using com.ootii.Messages;
using UnityEngine;
using com.kleberswf.lib.core;
using AI = AdvancedInspector;

public class UIPostmatchWindow : UIWindow {
    [AI.DontAllowSceneObject]
    [AI.Group("Teams")]
    public UIMatchup UiMatchupPrefab;
    [AI.Group("Teams")]
    public UIGrid grid;
    [AI.Group("Display")]
    public UILabel labelLeagueName;
    [AI.Group("Display")]
    public UISprite spriteLeague;
    [AI.Group("Display")]
    public UISprite spriteSponsor;
    [AI.Group("Display")]
    public GameObject container;

    private List<TeamData> _teams;
    private SpawnPool _uiMatchupPool;

    protected override void Awake () {
        base.Awake();
        // Atlases are set here and again in ShowMatchTable, so the sprites have an atlas before
        // any table is shown.
        spriteLeague.atlas = Singleton<AtlasManager>.Instance.dictionary["ItemAtlas"];
        spriteSponsor.atlas = Singleton<AtlasManager>.Instance.dictionary["UIAtlas"];
        _CreateMatchupPool(10);
        MessageDispatcher.AddListener(Soccer.UIMessages.SHOW_POSTMATCH_TABLE, _OnShowMatchTable);
    }

    void OnDestroy() {
        MessageDispatcher.RemoveListener(Soccer.UIMessages.SHOW_POSTMATCH_TABLE, _OnShowMatchTable);
    }

    /// <summary>
    /// The match result's last page sends the week of the match just played.
    /// </summary>
    private void _OnShowMatchTable(IMessage message) {
        // The message data must be a MatchFixtureData; any other type makes this cast throw.
        ShowMatchTable((MatchFixtureData)message.Data);
    }

    public void ShowMatchTable(MatchFixtureData matchData) {
        container.SetActive(true);
        Reset();
        labelLeagueName.text = matchData.TournamentName;
        List<FixtureMatch> matches = matchData.Matches;
        // Sprite names use underscores for spaces: a tournament named "Cup A" selects
        // "league/Cup_A".
        var leagueName = matchData.TournamentName.Replace(" ", "_");
        Debug.Log(leagueName);

        spriteLeague.atlas = Singleton<AtlasManager>.Instance.dictionary["ItemAtlas"];
        spriteSponsor.atlas = Singleton<AtlasManager>.Instance.dictionary["UIAtlas"];
        spriteLeague.spriteName = "league/" + leagueName;
        spriteSponsor.spriteName = "sponsor/sponsor_logo_01";

        for (int i = 0; i < matches.Count; i++) {
            FixtureMatch match = matches[i];
            // Rows alternate by index, with rows 0, 2 and 4 passed to SetMatchup as even.
            _SpawnMatchup(match.HomeTeamName, match.HomeScore,
                match.AwayTeamName, match.AwayScore, i%2 == 0);
        }

        grid.Reposition();
    }

    public void Reset() {
        grid.GetChildList().Clear();
        // The name must match the pool created in _CreateMatchupPool, since PoolManager.Pools is
        // indexed by it.
        PoolManager.Pools["UI_POSTMATCHUP"].DespawnAll();
    }

    private void _CreateMatchupPool(int preloadAmount = 10) {
        string poolName = "UI_POSTMATCHUP";
        _uiMatchupPool = PoolManager.Pools.Create(poolName);

        PrefabPool prefabPool = _uiMatchupPool.GetPrefabPool(UiMatchupPrefab.transform);
        // A prefab pool is only added when none exists for this prefab; it preloads the given
        // count, 10 from Awake, with no culling or instance cap.
        if (prefabPool == null) {
            prefabPool = new PrefabPool(UiMatchupPrefab.transform);
            prefabPool.preloadAmount = preloadAmount;
            prefabPool.preloadTime = false;
            prefabPool.cullDespawned = false;
            prefabPool.limitInstances = false;
            _uiMatchupPool.CreatePrefabPool(prefabPool);
        }
    }

    private void _SpawnMatchup(string teamName1, int teamScore1, string teamName2, int teamScore2, bool isEven) {
        // Team names are resolved through TournamentData, and the spawned row is parented under
        // the grid and registered with it.
        Team teamOne = TournamentData.GetTeamData(teamName1);
        Team teamTwo = TournamentData.GetTeamData(teamName2);
        GameObject go = zentemex.ui.ngui.NGUIUtils.AddChildFromPool(
            grid.gameObject,
            UiMatchupPrefab.gameObject,
            _uiMatchupPool
        );

        grid.AddChild(go.transform);
        UIMatchup matchup = go.GetComponent<UIMatchup>();
        matchup.SetMatchup(teamOne, teamTwo, isEven);
        matchup.SetScore(teamScore1, teamScore2);
    }
}
