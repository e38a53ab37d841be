/*
 * Static fields that hold game state across scenes: the current tournament, leisure id, menu music
 * id, match count, and the main, match and participant modes.
 */
using UnityEngine;

namespace Soccer
{
	public static class GameValues
	{
		public static Tournament.Tournament tournament;
		public static string currentLeisureId = string.Empty;
		/// <summary>
		/// SplashView resets this to 0 before it loads a scene.
		/// </summary>
		public static int mainMenuBGMId = 0;
		public static int currentMatchTimes = 0;
		public static MainMode mainMode = MainMode.Normal;
		public static MatchMode matchMode = MatchMode.Normal;
		public static TournamentParticipantStatus tournamentParticipantStatus = TournamentParticipantStatus.Idle;
	}
}
