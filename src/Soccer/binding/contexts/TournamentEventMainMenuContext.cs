/*
 * Relays tournament menu choices as events and remembers the last chosen team for the transfer
 * confirmation.
 */
using System;
using Slash.Unity.DataBind.Core.Data;

using Soccer.Tournament;

namespace Soccer.binding.contexts
{
	public class TournamentEventMainMenuContext : Context {

		public event Action<Team>       onTeamSelected;
		public event Action<Team>       onTeamTransferConfirm;
		public event Action             onSeasonPhaseChangeConfirm;
		public event Action             onTeamPromotionConfirm;

		private Team _currentTeam;
	
		public Team currentTeam {
			get {
				return _currentTeam;
			}
		}

		public void ChooseTeam(Team team)
		{
            // Stored before onTeamSelected is raised, so handlers reading currentTeam already see
            // the new choice.
            _currentTeam = team;

			if(onTeamSelected != null)
				onTeamSelected(team);
		}

		public void ConfirmTeamTransfer()
		{
			// Sends the team from the last ChooseTeam call, or null if ChooseTeam was never
			// called.
			if(onTeamTransferConfirm != null)
				onTeamTransferConfirm(currentTeam);
		}

		public void ConfirmSeasonPhaseChange()
		{
			if(onSeasonPhaseChangeConfirm != null)
				onSeasonPhaseChangeConfirm();
		}

		public void ConfirmTeamPromotion()
		{
			if(onTeamPromotionConfirm != null)
				onTeamPromotionConfirm();
		}
	}
}
