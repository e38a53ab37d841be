/*
 * Decides who holds the ball when a new action starts, and shows or hides the player's ball to
 * match. RandomizePosession stores the winner, which may be a team name or the player's name, and
 * exposes it through CurrentBallPosession. It sets isPlayerHasBall by comparing the winner with
 * the player's name. Initialize must run before any RandomizePosession event, since it looks up
 * the MatchController and seeds MatchFormula from the current fixture and player.
 */
using UnityEngine;
using com.ootii.Messages;

namespace Soccer
{
    public class BallController : MonoBehaviour
    {
        private string ballPosession;
        public bool isPlayerHasBall;

        #region Dependencies
        private MatchController matchController;
        #endregion

        #region Properties
        public string CurrentBallPosession { get { return ballPosession; } }
        #endregion

        private void OnEnable()
        {
            GameEventsManager.OnChangePosession += OnChangePosession;
            GameEventsManager.OnRandomizePosession += RandomizePosession;
        }

        private void OnDisable()
        {
            GameEventsManager.OnChangePosession -= OnChangePosession;
            GameEventsManager.OnRandomizePosession -= RandomizePosession;
        }

        public void Initialize()
        {
            matchController = FindObjectOfType<MatchController>();
            SetWeight();
        }

        private void OnChangePosession()
        {
            if (isPlayerHasBall)
                MatchEventsManager.SetActiveBall(true);
            else
                MatchEventsManager.SetActiveBall(false);
        }

        private void SetWeight()
        {
            MatchFormula.ClearPosessionObject();
            MatchFormula.AddNewPosessionObject(matchController.currentFixtures, matchController.player);
        }

        private void SetPosession(string targetPosession)
        {
            ballPosession = targetPosession;
        }

        private void RandomizePosession()
        {
            string winner = string.Empty;
            // Count leaves the outcome to a forced possession or to MatchFormula; every other
            // handled debug state forces the result: the player wins for Dribble, Head, Pass and
            // Shoot, and the opposing team wins for Mark and Tackle.
            if (matchController.debugState == PlayerMatchState.Count) // not basic menu select
            {
                if (matchController.IsForcedPosession())
                {
                    winner = matchController.GetForcedPosession();
                }
                else
                    winner = MatchFormula.GetNextPosession();
            }
            else if (matchController.debugState == PlayerMatchState.Dribble)
            {
                winner = matchController.player.PlayerName;
            }
            else if (matchController.debugState == PlayerMatchState.Head)
            {
                winner = matchController.player.PlayerName;
            }
            else if (matchController.debugState == PlayerMatchState.Mark)
            {
                // Picks the team name that is not the player's team, so the opponents gain the
                // ball.
                if (matchController.player.CurrentTeamName == matchController.currentFixtures.HomeTeamName)
                    winner = matchController.currentFixtures.AwayTeamName;
                else
                    winner = matchController.currentFixtures.HomeTeamName;
            }
            else if (matchController.debugState == PlayerMatchState.Pass)
            {
                winner = matchController.player.PlayerName;
            }
            else if (matchController.debugState == PlayerMatchState.Shoot)
            {
                winner = matchController.player.PlayerName;
            }
            else if (matchController.debugState == PlayerMatchState.Tackle)
            {
                if (matchController.player.CurrentTeamName == matchController.currentFixtures.HomeTeamName)
                    winner = matchController.currentFixtures.AwayTeamName;
                else
                    winner = matchController.currentFixtures.HomeTeamName;
            }

            // A debugState with no branch above leaves winner as an empty string; the comparison
            // ignores case by lowering both sides.
            isPlayerHasBall = winner.ToLower() == matchController.player.PlayerName.ToLower();
            Debug.Log("SELECTED: " + winner);
            SetPosession(winner);
            // Called directly as well as from the OnChangePosession event, so ball visibility
            // follows the new winner at once; NewActionState.Execute then matches
            // CurrentBallPosession exactly against the home, away and player names.
            OnChangePosession();
        }
    }
}
