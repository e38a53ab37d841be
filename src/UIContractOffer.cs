/*
 * Fills the window's grid with one pooled row per club in the list, showing the club's badge, name
 * and league, and binds each row's button to the context's ChooseTeam for that club.
 */
using System.Collections.Generic;
using PathologicalGames;
using Soccer.binding.contexts;
using Soccer.Tournament;
using Soccer.ui.generic;
using UnityEngine;

/// <summary>
/// The clubs offering the player a contract, one row each; choosing a row asks to confirm that
/// club.
/// </summary>
public class UIContractOffer : UIWindow
{
	[SerializeField]
	private UIMatchup _teamRowPrefab;
	[SerializeField]
	private UIGrid _grid;

	public void SpawnTeams(SpawnPool pool, List<Team> teams)
	{
		// Earlier rows go back to the pool first, so a second call does not leave old clubs in the
		// grid.
		pool.DespawnAll();
		TournamentEventMainMenuContext context = zentemex.binding.ContextUtils.GetContext<TournamentEventMainMenuContext>(gameObject);
		for (int i = 0; i < teams.Count; i++) {
			Team team = teams[i];
			Transform row = pool.Spawn(_teamRowPrefab.transform, _grid.transform);
			row.name = team.TeamName;
			UIMatchup matchup = row.GetComponent<UIMatchup>();
			Soccer.utils.SoccerUiUtils.SetTeamSprite(matchup.iconTeam1, team);
			matchup.labelTeamName1.text = team.TeamName;
			matchup.labelTeamName2.text = team.TeamLeague;
			UIButton button = row.GetComponent<UIButton>();
			// A row reused from the pool still holds its previous click handler, which would also
			// choose its old club if it were not cleared.
			button.onClick.Clear();
			EventDelegate.Add(button.onClick, () => context.ChooseTeam(team));
		}
		_grid.Reposition();
	}
}
