/*
 * Checks trophies and the team's celebration after deciding matches in the Match scene. PlayRound
 * steers the player's team to a chosen tournament round: each earlier fixture gets one goal for
 * the team and is recorded as a league result. It then loads that match, queues failed mini-game
 * outcomes when a loss is wanted, and adds five goals to one side before playing it out. Trophies
 * are read back after a restart.
 */
using com.kleberswf.lib.core;
using Soccer.Tournament;
using Soccer.utils;
using UnityEngine;
using Xunit;

namespace Soccer.Tests
{
    public class TrophyTests : MatchSceneTest
    {
        /// <summary>Wins the team's fixtures 1-0 until its next one is that round of the tournament,
        /// then plays that one in the Match scene, won or lost by five goals (a loss with every
        /// chance missed).</summary>
        private void PlayRound(string tournament, int round, bool win)
        {
            // At most 20 earlier fixtures are settled this way.
            for (int i = 0; i < 20; i++)
            {
                TournamentController.GetPreMatchData(player.CurrentTeamName);
                FixtureMatch next = TournamentModel.GetCurrentMatch();
                if (next.MatchOwner == tournament && next.MatchRound == round) break;
                // The single goal goes to the player's team whether it is playing at home or away.
                next.AddScore(next.HomeTeamName == player.CurrentTeamName);
                MatchEventsManager.UpdateLeagueMatchResult();
            }
            MatchController match = LoadMatch();
            // Fifty queued failures cover the chances the player gets, so no goal comes back for a
            // loss.
            for (int chance = 0; chance < 50 && !win; chance++) miniGameResults.Enqueue(false);
            for (int goal = 0; goal < 5; goal++) match.AddScore(win ? BallPosession.Player : SoccerGameUtils.OpponentSide(match));
            Play();
        }

        /// <summary>
        /// A celebration is detected by a texture being set on the first face material.
        /// </summary>
        private bool Celebrated { get { return Find<TeamModelView>().FaceMaterial[0].mainTexture != null; } }

        [Fact]
        public void WinningALeagueOrACupGivesItsTrophyAndTheTeamCelebrates()
        {
            PlayRound("Pro Association Cup", 8, true);
            Assert.Equal(TournamentParticipantStatus.Winning, GameValues.tournamentParticipantStatus);
            Assert.True(Celebrated);
            PlayRound("Division C", 10, true);
            Assert.True(Celebrated);
            Restart();
            Assert.True(SaveManager.Player.trophy[(int)LeagueName.Pro_Association_Cup]);
            Assert.True(SaveManager.Player.trophy[(int)LeagueName.Division_C]);

            // Another career loses the final.
            PlayerPrefs.DeleteAll();
            Restart();
            // After prefs are cleared and the game restarts, the team is set directly instead of
            // going through character creation.
            Singleton<GameManager>.Instance.player.CurrentTeamName = "Coral Bay FC";
            PlayRound("Pro Association Cup", 8, false);
            Assert.Equal(TournamentParticipantStatus.KickedOut, GameValues.tournamentParticipantStatus);
            Assert.False(Celebrated);
            // The losing career gets no cup trophy.
            Assert.False(Singleton<GameManager>.Instance.player.trophy[(int)LeagueName.Pro_Association_Cup]);
        }
    }
}
