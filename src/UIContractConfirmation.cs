using Soccer.Tournament;
using Soccer.ui.generic;
using UnityEngine;

/// <summary>
/// Asks whether to join the chosen club, with its name and league.
/// </summary>
public class UIContractConfirmation : UIWindow
{
	[SerializeField]
	private UILabel _labelTeamName;
	[SerializeField]
	private UILabel _labelLeague;
	[SerializeField]
	private UISprite _spriteTeam;

	public void SetTeam(Team team)
	{
		_labelTeamName.text = team.TeamName;
		_labelLeague.text = team.TeamLeague;
		Soccer.utils.SoccerUiUtils.SetTeamSprite(_spriteTeam, team);
	}
}
