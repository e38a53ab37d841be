/*
 * Runs the step between actions that decides who has the ball and which action type comes next.
 * Enter returns the camera to Main, asks for a new possession draw and moves the phase to Execute.
 * Execute reads the drawn winner from the BallController and stores the next action type, player
 * state and possession in fields, and Exit hands those three fields to MatchActionStateChanged.
 * Branches that assign none of them leave the values from an earlier Execute in place. The
 * tutorial variants skip the draw and choose by roundController.tutorialCounter.
 */
using Soccer.Tournament;
using UnityEngine;

namespace Soccer
{
    public class NewActionState : MatchActionState
    {
        /// <summary>
        /// Written by Execute or its tutorial variants and read only by Exit, so Execute must run
        /// first.
        /// </summary>
        private MatchActionType nextActionType;
        private PlayerMatchState nextMatchState;
        private BallPosession nextBallPosession;

        public NewActionState(MatchController matchController, RoundController roundController, FixtureMatch matchTeam) 
            : base(matchController, roundController, matchTeam)
        {
            matchActionType = MatchActionType.NewAction;
        }

        public override void Enter()
        {
            // Doing random event to change posession
            MatchEventsManager.SetCameraPosition(MatchCameraPosition.Main);
            MatchEventsManager.TriggerCameraAnimation(MatchCameraTrigger.Idle);
            // The winner is read back in Execute through roundController.BallController, so the
            // draw must have finished before that phase.
            GameEventsManager.RandomizePosession();
            MatchEventsManager.PlayMatchAnimation(MatchAnimationState.Run);
            MatchEventsManager.SetActiveBall(false);
            MatchEventsManager.MatchActionPhaseChanged(MatchActionPhase.Execute, 1.2f, 2.4f);
        }

        public override void Execute()
        {
            // winner is compared exactly with the home team, the away team and the player's name;
            // a value matching none of them assigns nothing.
            string winner = roundController.BallController.CurrentBallPosession;
            if (string.Compare(winner, matchController.currentFixtures.HomeTeamName) == 0)
            {
                // The player's own team holding the ball leads straight to Finishing with Home
                // possession.
                if (matchController.player.CurrentTeamName == matchController.currentFixtures.HomeTeamName)
                {
                    nextActionType = MatchActionType.Finishing;
                    nextBallPosession = BallPosession.Home;
                }
                else
                {
                    // With the opponents in possession and debugState Count, random splits evenly
                    // between letting them attack (Finishing, Home) and a Defense step with Player
                    // possession; Tackle or Mark force Defense, and any other debug state assigns
                    // nothing.
                    int random = UnityEngine.Random.Range(0, 2);
                    if (matchController.debugState == PlayerMatchState.Count && random == 0)
                    {
                        nextActionType = MatchActionType.Finishing;
                        nextBallPosession = BallPosession.Home;
                    }
                    else if (matchController.debugState == PlayerMatchState.Tackle ||
                             matchController.debugState == PlayerMatchState.Mark ||
                             (matchController.debugState == PlayerMatchState.Count && random == 1))
                    {

                        nextActionType = MatchActionType.Defense;
                        nextBallPosession = BallPosession.Player;
                    }
                }
            }
            else if (string.Compare(winner, matchController.currentFixtures.AwayTeamName) == 0)
            {
                // Mirrors the home branch with Away in place of Home.
                if (matchController.player.CurrentTeamName == matchController.currentFixtures.AwayTeamName)
                {
                    nextActionType = MatchActionType.Finishing;
                    nextBallPosession = BallPosession.Away;
                }
                else
                {
                    int random = UnityEngine.Random.Range(0, 2);
                    if (matchController.debugState == PlayerMatchState.Count && random == 0)
                    {
                        nextActionType = MatchActionType.Finishing;
                        nextBallPosession = BallPosession.Away;
                    }
                    else if (matchController.debugState == PlayerMatchState.Tackle ||
                             matchController.debugState == PlayerMatchState.Mark ||
                             (matchController.debugState == PlayerMatchState.Count && random == 1))
                    {

                        nextActionType = MatchActionType.Defense;
                        nextBallPosession = BallPosession.Player;
                    }
                }
            }
            else if (string.Compare(winner, matchController.player.PlayerName) == 0)
            {
                // When the player wins and debugState is Count, the first draw sends half the
                // cases to Middle and the second draw splits the rest, so Shoot and Head each get
                // one in four; for example, random 1 then 0 gives Shoot.
                int random = UnityEngine.Random.Range(0, 2);
                if (matchController.debugState == PlayerMatchState.Dribble ||
                    matchController.debugState == PlayerMatchState.Pass ||
                    (matchController.debugState == PlayerMatchState.Count && random == 0))
                {

                    MatchEventsManager.ReportMatch(ReportID.GETBALL);
                    MatchEventsManager.PlayMatchAnimation(MatchAnimationState.Receive_Ball);
                    MatchEventsManager.SetActiveBall(true);
                    // The Middle branch sets no nextMatchState, since MiddleState's normal Enter
                    // chooses dribble or pass itself from the same debugState.
                    nextActionType = MatchActionType.Middle;
                }
                else if (matchController.debugState == PlayerMatchState.Shoot ||
                    matchController.debugState == PlayerMatchState.Head ||
                         (matchController.debugState == PlayerMatchState.Count && random == 1))
                {

                    random = UnityEngine.Random.Range(0, 2);
                    if (matchController.debugState == PlayerMatchState.Shoot ||
                        (matchController.debugState == PlayerMatchState.Count && random == 0))
                    {

                        nextMatchState = PlayerMatchState.Shoot;
                        MatchEventsManager.ReportMatch(ReportID.GETBALL);
                        MatchEventsManager.PlayMatchAnimation(MatchAnimationState.Receive_Ball);
                        MatchEventsManager.SetActiveBall(true);
                    }
                    else if (matchController.debugState == PlayerMatchState.Head ||
                        (matchController.debugState == PlayerMatchState.Count && random == 1))
                    {

                        // Unlike Shoot, the Head choice does not report GETBALL or show the ball.
                        nextMatchState = PlayerMatchState.Head;
                    }

                    nextActionType = MatchActionType.Finishing;
                }

                nextBallPosession = BallPosession.Player;
            }

            MatchEventsManager.MatchActionPhaseChanged(MatchActionPhase.Exit, 1.2f, 2.4f);
        }

        public override void Exit()
        {
            // Passes NewAction as the second argument, the slot where MiddleState passes Middle,
            // and uses the pair 2.2 and 4.4 where MiddleState uses 3.2 and 8.4.
            MatchEventsManager.MatchActionStateChanged(nextActionType, MatchActionType.NewAction, nextMatchState,
                nextBallPosession, true, 2.2f, 4.4f);
        }

        /// <summary>
        /// Same as Enter but without the possession draw, so BallController's stored winner is not
        /// redrawn here.
        /// </summary>
        public override void EnterTutorial0()
        {
            MatchEventsManager.SetCameraPosition(MatchCameraPosition.Main);
            MatchEventsManager.TriggerCameraAnimation(MatchCameraTrigger.Idle);
            MatchEventsManager.PlayMatchAnimation(MatchAnimationState.Run);
            MatchEventsManager.SetActiveBall(false);
            MatchEventsManager.MatchActionPhaseChanged(MatchActionPhase.Execute, 1.2f, 2.4f);
        }

        public override void ExecuteTutorial0()
        {
            // Counter 0 starts the dribble lesson and advances to 1, which
            // MiddleState.EnterTutorial0 expects. Counters 3, 4 and 8 give an attack on the
            // tutorial player's side, 5 gives a tackle lesson that advances to 6, and any other
            // value assigns nothing.
            if (roundController.tutorialCounter == 0)
            {
                MatchEventsManager.ReportMatch(ReportID.GETBALL);
                MatchEventsManager.PlayMatchAnimation(MatchAnimationState.Receive_Ball);
                MatchEventsManager.SetActiveBall(true);
                nextActionType = MatchActionType.Middle;
                nextMatchState = PlayerMatchState.Dribble;
                nextBallPosession = BallPosession.Player;
                roundController.tutorialCounter += 1;
            }
            else if (roundController.tutorialCounter == 3)
            {
                // Counters 3, 4 and 8 are not advanced here, so another step must move the counter
                // on.
                nextActionType = MatchActionType.Finishing;
                nextBallPosession = MatchActionState.isTutorialPlayerHome ? BallPosession.Home : BallPosession.Away;
            }
            else if (roundController.tutorialCounter == 4)
            {
                nextActionType = MatchActionType.Finishing;
                nextBallPosession = (MatchActionState.isTutorialPlayerHome ? BallPosession.Home : BallPosession.Away);
            }
            else if (roundController.tutorialCounter == 5)
            {
                nextActionType = MatchActionType.Defense;
                nextMatchState = PlayerMatchState.Tackle;
                nextBallPosession = (MatchActionState.isTutorialPlayerHome ? BallPosession.Home : BallPosession.Away);
                roundController.tutorialCounter += 1;
            }
            else if (roundController.tutorialCounter == 8)
            {
                nextActionType = MatchActionType.Finishing;
                nextBallPosession = (MatchActionState.isTutorialPlayerHome ? BallPosession.Home : BallPosession.Away);
            }

            MatchEventsManager.MatchActionPhaseChanged(MatchActionPhase.Exit, 1.2f, 2.4f);
        }

        public override void ExitTutorial0()
        {
            Exit();
        }

        /// <summary>
        /// Tutorial1 enters the same way as Tutorial0: camera reset and no possession draw.
        /// </summary>
        public override void EnterTutorial1()
        {
            EnterTutorial0();
        }

        public override void ExecuteTutorial1()
        {
            // Counter 0 starts a marking lesson and advances to 1, and 5 sets up a header with
            // Player possession and advances to 6. Counters 3 and 8 give the attack to the
            // tutorial player's side, while 4 and 7 give it to the other side.
            if (roundController.tutorialCounter == 0)
            {
                nextActionType = MatchActionType.Defense;
                nextMatchState = PlayerMatchState.Mark;
                nextBallPosession = (MatchActionState.isTutorialPlayerHome ? BallPosession.Home : BallPosession.Away);
                roundController.tutorialCounter += 1;
            }
            else if (roundController.tutorialCounter == 3)
            {
                nextActionType = MatchActionType.Finishing;
                nextBallPosession = (MatchActionState.isTutorialPlayerHome ? BallPosession.Home : BallPosession.Away);
            }
            else if (roundController.tutorialCounter == 4)
            {
                nextActionType = MatchActionType.Finishing;
                // The negated flag flips the side: with isTutorialPlayerHome true, counter 4 gives
                // Away possession.
                nextBallPosession = (!MatchActionState.isTutorialPlayerHome ? BallPosession.Home : BallPosession.Away);
            }
            else if (roundController.tutorialCounter == 5)
            {
                nextActionType = MatchActionType.Finishing;
                nextMatchState = PlayerMatchState.Head;
                nextBallPosession = BallPosession.Player;
                roundController.tutorialCounter += 1;
            }
            else if (roundController.tutorialCounter == 7)
            {
                nextActionType = MatchActionType.Finishing;
                nextBallPosession = (!MatchActionState.isTutorialPlayerHome ? BallPosession.Home : BallPosession.Away);
            }
            else if (roundController.tutorialCounter == 8)
            {
                nextActionType = MatchActionType.Finishing;
                nextBallPosession = (MatchActionState.isTutorialPlayerHome ? BallPosession.Home : BallPosession.Away);
            }

            MatchEventsManager.MatchActionPhaseChanged(MatchActionPhase.Exit, 1.2f, 2.4f);
        }

        public override void ExitTutorial1()
        {
            Exit();
        }
    }
}
