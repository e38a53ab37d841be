/*
 * Pairs a Tournament with the Team that won it in a small value type.
 */
using UnityEngine;

namespace Soccer.Tournament{
public struct TournamentInfo
	{
        public Tournament Tournament;
        public Team TournamentWinner;

        public TournamentInfo(Tournament tournament, Team tournamentWinner)
		{
						this.Tournament = tournament;
            TournamentWinner = tournamentWinner;
		}
	}
}
