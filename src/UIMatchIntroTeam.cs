/*
 * Shows one side of the match intro: the team name, icon and league frame from the team's
 * tournament data, plus a star bar.
 */
using Soccer;
using Soccer.utils;
using UnityEngine;

public class UIMatchIntroTeam : MonoBehaviour {

	public UIMultifillBar stars;
	public UISprite spriteIcon;
	public UISprite spriteFrame;
	public UILabel labelTeamName;

	public void SetTeam(string teamName) {
		Soccer.Tournament.Team teamData = TournamentData.GetTeamData (teamName);
		// The fill is (position + 1) divided by the number of leagues; for example, position 1
		// with four leagues gives 0.5.
		stars.fillAmount = (float)(TournamentData.GetCurrentTeamPosition (teamName) + 1) / TournamentData.AllLeagues.Count;
		SoccerUiUtils.SetTeamSprite (spriteIcon, teamData);
		SoccerUiUtils.SetLeagueFrame(spriteFrame, teamData.TeamLeague);

		labelTeamName.text = teamData.TeamName;
	}

}
