/*
 * Fills one fixture row with both teams' icons and names. The row is highlighted when either team
 * is the player's current team, and the grey background toggles for alternating rows. The score is
 * written separately through SetScore.
 */
using AdvancedInspector;
using Soccer;
using Soccer.utils;
using TMPro;
using UnityEngine;

/// <summary>
/// Display matchup list of 2 team and match results
/// </summary>
public class UIMatchup : MonoBehaviour
{
    [Group("Team One", Priority = 1)]
    public UISprite iconTeam1;
    [Group("Team One", Priority = 1)]
    public UILabel labelTeamName1;
    public UILabel labelScore;

    [Group("Team Two", Priority = 2)]
    public UISprite iconTeam2;
    [Group("Team Two", Priority = 2)]
    public UILabel labelTeamName2;

    public UIWidget greyBackground;
    public UIWidget yellowFrame;

    public void SetMatchup(Soccer.Tournament.Team teamOne, Soccer.Tournament.Team teamTwo, bool isEven)
    {
        SoccerUiUtils.SetTeamSprite(iconTeam1, teamOne);
        SoccerUiUtils.SetTeamSprite(iconTeam2, teamTwo);
        labelTeamName1.text = teamOne.TeamName;
        labelTeamName2.text = teamTwo.TeamName;

        string teamName = GameManager.Instance.player.CurrentTeamName;
        // Case-insensitive match against either side; when true, both names turn cyan and the
        // yellow frame shows, otherwise the name colors are left as they were.
        bool isOwnTeam =
            string.Equals(teamOne.TeamName, teamName, System.StringComparison.OrdinalIgnoreCase) ||
            string.Equals(teamTwo.TeamName, teamName, System.StringComparison.OrdinalIgnoreCase);

        if(isOwnTeam)
           labelTeamName2.color = labelTeamName1.color = Color.cyan;

        NGUITools.SetActive(yellowFrame.gameObject, isOwnTeam);
        // isEven decides whether this row shows the grey background.
        NGUITools.SetActive(greyBackground.gameObject, isEven);
    }

    public void SetScore(int leftScore, int rightScore)
    {
        // Reads left-right, e.g. scores 2 and 1 give 2-1.
        labelScore.text = leftScore + "-" + rightScore;
    }
}
