/*
 * Runs the midfield step of a match action, where the player either dribbles or passes through a
 * mini-game. Enter chooses the action and moves the phase to Execute. Execute pauses the round
 * tick, prepares the mini-game data, moves the camera and starts the cutscene. The success or
 * failure callback records the result in isSuccess and moves the phase to Exit. Exit restores the
 * main camera and hands off to Finishing on success or to NewAction on failure. The tutorial
 * variants fix the action by roundController.tutorialCounter and otherwise reuse the normal
 * methods.
 */
using Soccer.Tournament;
using UnityEngine;
using SSBall;
using com.ootii.Messages;

namespace Soccer
{
    public class MiddleState : MatchActionState
    {
        public MiddleState(MatchController matchController, RoundController roundController, FixtureMatch matchTeam)
            : base(matchController, roundController, matchTeam)
        {
            matchActionType = MatchActionType.Middle;
        }
        
        public override void Enter()
        {
            isSuccess = false;

            // Random.Range with int bounds excludes the upper bound, so random is 0 or 1; when
            // debugState is Count, each action has an even chance, and a debug state of Dribble or
            // Pass forces that action.
            int random = UnityEngine.Random.Range(0, 2);
            if (matchController.debugState == PlayerMatchState.Dribble || (matchController.debugState == PlayerMatchState.Count && random == 0))
            {
                playerMatchState = PlayerMatchState.Dribble;
                MatchEventsManager.ReportMatch(ReportID.DRIBBLESTART);
            }
            else if (matchController.debugState == PlayerMatchState.Pass || (matchController.debugState == PlayerMatchState.Count && random == 1))
            {
                playerMatchState = PlayerMatchState.Pass;
                MatchEventsManager.ReportMatch(ReportID.PASSSTART);
            }

            // If debugState is neither Count, Dribble nor Pass, neither branch runs and
            // playerMatchState keeps its earlier value.
            MatchEventsManager.AddPlayerChance(playerMatchState);
            MatchEventsManager.PlayMatchAnimation(MatchAnimationState.Dribble);
            MatchEventsManager.MatchActionPhaseChanged(MatchActionPhase.Execute, 1.2f, 2.4f);
        }

        public override void Execute()
        {
            // The tick stays paused while the mini-game runs; each mini-game callback pauses it
            // again before requesting the Exit phase.
            roundController.PauseTick();
            // Pass uses a sequence-tap mini-game and dribble a rapid-tap one; the stored data is
            // what MatchMiniGameStart sends.
            if (playerMatchState == PlayerMatchState.Pass)
            {
                // Set game mini game state
                SetMiniGameData(MinigameData.GetStateSequenceTapData(10f, 1));
                MatchEventsManager.SetCameraPosition(MatchCameraPosition.Passing);
                MatchEventsManager.TriggerCameraAnimation(MatchCameraTrigger.Idle);
            }
            else
            {
                SetMiniGameData(MinigameData.GetStateRapidTapData(0.8f, 0.05f));
                MatchEventsManager.SetCameraPosition(MatchCameraPosition.Dribbling);
                MatchEventsManager.TriggerCameraAnimation(MatchCameraTrigger.Idle);
            }

            MatchEventsManager.PlayCutsceneAnimation(MatchCutsceneState.Start);
            MatchEventsManager.MatchCutsceneStart();
        }

        public override void Exit()
        {
            // Every exit returns to the main camera and speed 1 before the next state is
            // requested.
            MatchEventsManager.SetCameraPosition(MatchCameraPosition.Main);
            MatchEventsManager.TriggerCameraAnimation(MatchCameraTrigger.Idle);
            MatchEventsManager.MatchCutsceneEnd();
            MatchEventsManager.SetMatchSpeed(1);
            // isSuccess is false from Enter unless OnMiniGameSuccess ran, so an exit without any
            // mini-game result takes the failure path.
            if (isSuccess)
            {
                if (playerMatchState == PlayerMatchState.Dribble)
                {
                    MatchEventsManager.SetActiveBall(true);
                    MatchEventsManager.PlayMatchAnimation(MatchAnimationState.Dribble);
                    MatchEventsManager.MatchActionStateChanged(MatchActionType.Finishing, MatchActionType.Middle,
                        PlayerMatchState.Dribble, BallPosession.Player, true, 3.2f, 8.4f);
                }
                else
                {
                    // After a successful pass the ball leaves the player, so possession goes to
                    // the player's team, Home or Away by comparing team names, and Finishing
                    // starts with the ball hidden.
                    MatchEventsManager.SetActiveBall(false);
                    MatchEventsManager.PlayMatchAnimation(MatchAnimationState.Run);

                    if (matchController.player.CurrentTeamName == matchController.currentFixtures.HomeTeamName)
                    {
                        MatchEventsManager.MatchActionStateChanged(MatchActionType.Finishing, MatchActionType.Middle,
                            PlayerMatchState.Pass, BallPosession.Home, true, 3.2f, 8.4f);
                    }
                    else
                    {
                        MatchEventsManager.MatchActionStateChanged(MatchActionType.Finishing, MatchActionType.Middle,
                            PlayerMatchState.Pass, BallPosession.Away, true, 3.2f, 8.4f);
                    }
                }
            }
            else
            {
                // Failure always continues to NewAction with Player possession, where
                // NewActionState's normal Enter draws possession again.
                MatchEventsManager.ResetRunEvent();
                MatchEventsManager.SetActiveBall(false);
                MatchEventsManager.TriggerStateFix();
                MatchEventsManager.PlayMatchAnimation(MatchAnimationState.Run);
                if (playerMatchState == PlayerMatchState.Dribble)
                {
                    // New Action
                    MatchEventsManager.MatchActionStateChanged(MatchActionType.NewAction,
                        MatchActionType.Middle, PlayerMatchState.Dribble, BallPosession.Player, true, 3.2f, 8.4f);
                }
                else
                {
                    // Resetting debugState to Count after a failed pass returns later choices in
                    // this match to random selection.
                    matchController.debugState = PlayerMatchState.Count;
                    // New Action
                    MatchEventsManager.MatchActionStateChanged(MatchActionType.NewAction, MatchActionType.Middle,
                        PlayerMatchState.Pass, BallPosession.Player, true, 3.2f, 8.4f);
                }

            }
        }

        /// <summary>
        /// Sets isSuccess before the Exit phase is requested, so Exit sees the result; the Exit
        /// phase is requested with the short pair 0.1 and 0.2.
        /// </summary>
        public override void OnMiniGameSuccess()
        {
            roundController.PauseTick();
            isSuccess = true;
            MatchEventsManager.PlayerChanceSuccess(playerMatchState);
            if (playerMatchState == PlayerMatchState.Dribble)
            {
                MatchEventsManager.ReportMatch(ReportID.DRIBBLESUCCESS);
            }
            else if (playerMatchState == PlayerMatchState.Pass)
            {
                MatchEventsManager.SetActiveBall(false);
                MatchEventsManager.ReportMatch(ReportID.PASSSUCCESS);
            }
            MatchEventsManager.PlayCutsceneAnimation(MatchCutsceneState.Success);
            MatchEventsManager.MatchActionPhaseChanged(MatchActionPhase.Exit, 0.1f, 0.2f);
        }

        public override void OnMiniGameFailed()
        {
            roundController.PauseTick();
            if (playerMatchState == PlayerMatchState.Dribble)
            {
                MatchEventsManager.ReportMatch(ReportID.DRIBBLESFAILED);
                MatchEventsManager.SetActiveBall(false);
            }
            else if (playerMatchState == PlayerMatchState.Pass)
            {
                MatchEventsManager.ReportMatch(ReportID.PASSFAILED);
                MatchEventsManager.SetActiveBall(false);
            }

            MatchEventsManager.PlayCutsceneAnimation(MatchCutsceneState.Failed);
            MatchEventsManager.MatchActionPhaseChanged(MatchActionPhase.Exit, 0.1f, 0.2f);
        }

        /// <summary>
        /// Counter 1 gives the dribble lesson and 7 the pass lesson; any other value keeps the
        /// previous playerMatchState. The counter advances on every entry, so the dribble mini-game
        /// runs with the counter at 2.
        /// </summary>
        public override void EnterTutorial0()
        {
            if (roundController.tutorialCounter == 1)
            {
                playerMatchState = PlayerMatchState.Dribble;
                MatchEventsManager.ReportMatch(ReportID.DRIBBLESTART);
            }
            else if (roundController.tutorialCounter == 7)
            {
                playerMatchState = PlayerMatchState.Pass;
                MatchEventsManager.ReportMatch(ReportID.PASSSTART);
            }

            isSuccess = false;
            MatchEventsManager.AddPlayerChance(playerMatchState);
            MatchEventsManager.PlayMatchAnimation(MatchAnimationState.Dribble);
            MatchEventsManager.MatchActionPhaseChanged(MatchActionPhase.Execute, 1.2f, 2.4f);

            roundController.tutorialCounter++;
        }

        public override void ExecuteTutorial0()
        {
            Execute();
        }

        public override void ExitTutorial0()
        {
            Exit();
        }

        public override void OnMiniGameSuccessTutorial0()
        {
            OnMiniGameSuccess();
        }

        public override void OnMiniGameFailedTutorial0()
        {
            // A failed tutorial dribble moves the counter from 2 to 3 while a success leaves it at
            // 2, so NewActionState.ExecuteTutorial0 sees a different counter depending on the
            // outcome.
            if (roundController.tutorialCounter == 2)
            {
                roundController.tutorialCounter++;
            }

            OnMiniGameFailed();
        }

        public override void EnterTutorial1()
        {
            // Tutorial1 always plays the pass lesson, without consulting tutorialCounter.
            playerMatchState = PlayerMatchState.Pass;
            MatchEventsManager.ReportMatch(ReportID.PASSSTART);
            
            isSuccess = false;
            MatchEventsManager.AddPlayerChance(playerMatchState);
            MatchEventsManager.PlayMatchAnimation(MatchAnimationState.Dribble);
            MatchEventsManager.MatchActionPhaseChanged(MatchActionPhase.Execute, 1.2f, 2.4f);
        }

        public override void ExecuteTutorial1()
        {
            // Advances the counter before running the normal Execute, unlike Tutorial0, which
            // advances it on entry.
            roundController.tutorialCounter++;
            Execute();
        }
        

        public override void ExitTutorial1()
        {
            Exit();
        }

        public override void OnMiniGameSuccessTutorial1()
        {
            OnMiniGameSuccess();
        }

        public override void OnMiniGameFailedTutorial1()
        {
            OnMiniGameFailed();
        }
    }
}
