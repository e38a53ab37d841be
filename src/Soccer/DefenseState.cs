using Soccer.Tournament;
using SSBall;
using Soccer.utils;

namespace Soccer
{
    /// <summary>
    /// Defence phase: the opponent has the ball and the player tackles or marks through a tap
    /// mini-game. Winning the ball leads to NewAction; losing it lets the opponent go on to
    /// Finishing. In the tutorials the player plays the defence that the script chose, and each
    /// defence moves the script on one step; winning the ball there leads straight to the player's
    /// pass (MiddleState).
    /// </summary>
    public class DefenseState : MatchActionState
    {
        public DefenseState(MatchController matchController, RoundController roundController, FixtureMatch matchTeam)
            : base(matchController, roundController, matchTeam)
        {
            matchActionType = MatchActionType.Defense;
        }

        public override void Enter()
        {
            isSuccess = false;

            // With debugState Count the choice is 50/50 tackle or mark.
            int random = UnityEngine.Random.Range(0, 2);
            if (matchController.debugState == PlayerMatchState.Tackle || (matchController.debugState == PlayerMatchState.Count && random == 0))
            {
                playerMatchState = PlayerMatchState.Tackle;
            }
            else if (matchController.debugState == PlayerMatchState.Mark || (matchController.debugState == PlayerMatchState.Count && random == 1))
            {
                playerMatchState = PlayerMatchState.Mark;
            }
            _Begin();
        }

        private void _Begin()
        {
            MatchEventsManager.ReportMatch(playerMatchState == PlayerMatchState.Tackle ? ReportID.TACKLESTART : ReportID.MARKSTART);
            MatchEventsManager.AddPlayerChance(playerMatchState);
            MatchEventsManager.PlayMatchAnimation(MatchAnimationState.Run);
            MatchEventsManager.MatchActionPhaseChanged(MatchActionPhase.Execute, 1.2f, 2.4f);
        }

        public override void Execute()
        {
            roundController.PauseTick();
            if (playerMatchState == PlayerMatchState.Tackle)
            {
                SetMiniGameData(MinigameData.GetStateShrinkingTapData(new ShrinkingDifficultySetting(1.2f, 0.6f), 1));
                MatchEventsManager.SetCameraPosition(MatchCameraPosition.Tackling);
            }
            else
            {
                SetMiniGameData(MinigameData.GetStateRapidTapData(0.8f, 0.05f));
                MatchEventsManager.SetCameraPosition(MatchCameraPosition.Marking);
            }
            MatchEventsManager.TriggerCameraAnimation(MatchCameraTrigger.Idle);

            MatchEventsManager.PlayCutsceneAnimation(MatchCutsceneState.Start);
            MatchEventsManager.MatchCutsceneStart();
        }

        public override void Exit()
        {
            _Exit(MatchActionType.NewAction);
        }

        private void _Exit(MatchActionType afterBallWon)
        {
            MatchEventsManager.SetCameraPosition(MatchCameraPosition.Main);
            MatchEventsManager.TriggerCameraAnimation(MatchCameraTrigger.Idle);
            MatchEventsManager.MatchCutsceneEnd();
            MatchEventsManager.SetMatchSpeed(1);
            MatchEventsManager.SetActiveBall(false);
            MatchEventsManager.PlayMatchAnimation(MatchAnimationState.Run);
            // A tutorial's script moves on with the shorter waits of a new action, so that its
            // steps fit in the first half.
            bool normal = GameValues.matchMode == MatchMode.Normal;

            if (isSuccess)
            {
                // The ball is won back: the player has it, for a new action (in a tutorial, for his
                // pass).
                MatchEventsManager.MatchActionStateChanged(afterBallWon, MatchActionType.Defense,
                    playerMatchState, BallPosession.Player, true, normal ? 3.2f : 2.2f, normal ? 8.4f : 4.4f);
            }
            else
            {
                // The opponent keeps the ball and attacks the player's goal.
                MatchEventsManager.MatchActionStateChanged(MatchActionType.Finishing, MatchActionType.Defense,
                    playerMatchState, SoccerGameUtils.OpponentSide(matchController), true, normal ? 3.2f : 2.2f, normal ? 8.4f : 4.4f);
            }
        }

        public override void OnMiniGameSuccess()
        {
            roundController.PauseTick();
            isSuccess = true;
            MatchEventsManager.PlayerChanceSuccess(playerMatchState);
            MatchEventsManager.ReportMatch(playerMatchState == PlayerMatchState.Tackle ? ReportID.TACKLESUCCESS : ReportID.MARKSUCCESS);
            MatchEventsManager.PlayCutsceneAnimation(MatchCutsceneState.Success);
            MatchEventsManager.MatchActionPhaseChanged(MatchActionPhase.Exit, 0.1f, 0.2f);
        }

        public override void OnMiniGameFailed()
        {
            roundController.PauseTick();
            MatchEventsManager.ReportMatch(playerMatchState == PlayerMatchState.Tackle ? ReportID.TACKLEFAILED : ReportID.MARKFAILED);
            MatchEventsManager.PlayCutsceneAnimation(MatchCutsceneState.Failed);
            MatchEventsManager.MatchActionPhaseChanged(MatchActionPhase.Exit, 0.1f, 0.2f);
        }

        public override void EnterTutorial0()
        {
            isSuccess = false;
            playerMatchState = roundController.currentPlayerMatchState;
            _Begin();
            roundController.tutorialCounter++;
        }

        public override void ExecuteTutorial0()
        {
            Execute();
        }

        public override void ExitTutorial0()
        {
            _Exit(MatchActionType.Middle);
        }

        public override void OnMiniGameSuccessTutorial0()
        {
            OnMiniGameSuccess();
        }

        public override void OnMiniGameFailedTutorial0()
        {
            OnMiniGameFailed();
        }

        public override void EnterTutorial1()
        {
            EnterTutorial0();
        }

        public override void ExecuteTutorial1()
        {
            Execute();
        }

        public override void ExitTutorial1()
        {
            ExitTutorial0();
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
