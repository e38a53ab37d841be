/*
 * Plays out one attack at the end of a match action. Enter copies the side holding the ball from
 * the round controller into attackingSide, and Execute and Exit both rely on that value, so Enter
 * must run first. When the player has the ball, Execute opens a mini-game, and OnMiniGameSuccess
 * or OnMiniGameFailed later queues the Exit phase. When a team has the ball, Execute settles the
 * attack at once with MatchFormula and queues Exit itself. Exit hands every outcome, player's or
 * team's, to the NewAction state, and the tutorial overrides forward to these same methods.
 */
using Soccer.Tournament;
using SSBall;

namespace Soccer
{
    /// <summary>
    /// Finishing phase. With the ball the player shoots or heads through a tap mini-game, and a
    /// success is a goal. When a team has the ball (a team-mate after the player's pass, or the
    /// opponent) the attack is played out by the match formula; a team-mate's goal after a pass is
    /// the player's assist. Every finish leads to a NewAction. In the tutorials a finish plays the
    /// same, and each one moves the script on one step.
    /// </summary>
    public class FinishingState : MatchActionState
    {
        /// <summary>
        /// Set in Enter. Any value other than Player means a team attack, and any side other than
        /// Home is read as the away side.
        /// </summary>
        private BallPosession attackingSide;

        public FinishingState(MatchController matchController, RoundController roundController, FixtureMatch matchTeam)
            : base(matchController, roundController, matchTeam)
        {
            matchActionType = MatchActionType.Finishing;
        }

        private bool IsPlayerFinishing
        {
            get { return attackingSide == BallPosession.Player; }
        }

        public override void Enter()
        {
            isSuccess = false;
            // Copied once, so that Execute and Exit act on the side that held the ball when the
            // phase began.
            attackingSide = roundController.BallPosession;

            if (IsPlayerFinishing)
            {
                // After a dribble the player shoots; from a new action NewActionState has chosen a
                // shot or a header.
                playerMatchState = roundController.currentPlayerMatchState == PlayerMatchState.Head ? PlayerMatchState.Head : PlayerMatchState.Shoot;
                MatchEventsManager.ReportMatch(playerMatchState == PlayerMatchState.Head ? ReportID.HEADSTART : ReportID.SHOOTSTART);
                MatchEventsManager.AddPlayerChance(playerMatchState);
                MatchEventsManager.PlayMatchAnimation(MatchAnimationState.Run);
            }
            else
            {
                // A team plays no mini-game, so only the commentary line for its push is reported
                // here.
                MatchEventsManager.ReportMatch(attackingSide == BallPosession.Home ? ReportID.HOMEPUSH : ReportID.AWAYPUSH);
            }
            // Both branches queue the Execute phase with the same pair of timings.
            MatchEventsManager.MatchActionPhaseChanged(MatchActionPhase.Execute, 1.2f, 2.4f);
        }

        public override void Execute()
        {
            if (IsPlayerFinishing)
            {
                // The round's tick is paused before the mini-game starts; the result callbacks
                // pause it again before they queue Exit.
                roundController.PauseTick();
                if (playerMatchState == PlayerMatchState.Head)
                {
                    // A header is the number-sequence game, with a 10 second limit on target set
                    // 0.
                    SetMiniGameData(MinigameData.GetStateSequenceTapData(10f, 0));
                    MatchEventsManager.SetCameraPosition(MatchCameraPosition.Heading);
                }
                else
                {
                    // A shot is two shrinking rings placed at x -100 and x 0. The setting's two
                    // values sum to 1.8, so the time limit is 2 × 1.8 + 2 = 5.6 seconds.
                    SetMiniGameData(MinigameData.GetStateShrinkingTapData(new ShrinkingDifficultySetting(1.2f, 0.6f), 2));
                    MatchEventsManager.SetCameraPosition(MatchCameraPosition.Shooting);
                }
                MatchEventsManager.TriggerCameraAnimation(MatchCameraTrigger.Idle);
                MatchEventsManager.PlayCutsceneAnimation(MatchCutsceneState.Start);
                MatchEventsManager.MatchCutsceneStart();
                return;
            }

            FixtureMatch match = matchController.currentFixtures;
            string attacking = attackingSide == BallPosession.Home ? match.HomeTeamName : match.AwayTeamName;
            string defending = attackingSide == BallPosession.Home ? match.AwayTeamName : match.HomeTeamName;
            // The chance comes from the teams' summed stats as 0.6 × attack / (attack + defence).
            // For example, 150 against 50 gives 0.6 × 150 / 200 = 0.45.
            if (MatchFormula.IsAttackScoring(attacking, defending))
            {
                MatchEventsManager.ReportMatch(attackingSide == BallPosession.Home ? ReportID.HOMESUCCESS : ReportID.AWAYSUCCESS);
                matchController.AddScore(attackingSide);
                // A team-mate scoring from the player's pass gives the player an assist.
                if (previousMatchActionType == MatchActionType.Middle && attacking == matchController.player.CurrentTeamName)
                {
                    MatchEventsManager.PlayerAssistSuccess();
                }
            }
            else
            {
                MatchEventsManager.ReportMatch(attackingSide == BallPosession.Home ? ReportID.HOMEFAILED : ReportID.AWAYFAILED);
            }
            // A team attack queues Exit with the longer 1.2 and 2.4 timings, where the mini-game
            // results use 0.1 and 0.2.
            MatchEventsManager.MatchActionPhaseChanged(MatchActionPhase.Exit, 1.2f, 2.4f);
        }

        public override void Exit()
        {
            // The camera and cutscene are reset only for the player, the only case in which
            // Execute started them.
            if (IsPlayerFinishing)
            {
                MatchEventsManager.SetCameraPosition(MatchCameraPosition.Main);
                MatchEventsManager.TriggerCameraAnimation(MatchCameraTrigger.Idle);
                MatchEventsManager.MatchCutsceneEnd();
                MatchEventsManager.SetMatchSpeed(1);
            }
            MatchEventsManager.SetActiveBall(false);
            MatchEventsManager.PlayMatchAnimation(MatchAnimationState.Run);
            // A tutorial's script moves on with the shorter waits of a new action, so that its
            // steps fit in the first half.
            bool normal = GameValues.matchMode == MatchMode.Normal;
            // Whether or not a goal was scored, the next action is NewAction, with Home given as
            // the possession.
            MatchEventsManager.MatchActionStateChanged(MatchActionType.NewAction, MatchActionType.Finishing,
                playerMatchState, BallPosession.Home, true, normal ? 3.2f : 2.2f, normal ? 8.4f : 4.4f);
        }

        public override void OnMiniGameSuccess()
        {
            roundController.PauseTick();
            isSuccess = true;
            MatchEventsManager.PlayerChanceSuccess(playerMatchState);
            MatchEventsManager.ReportMatch(playerMatchState == PlayerMatchState.Head ? ReportID.HEADSUCCESS : ReportID.SHOOTSUCCESS);
            // The goal is added under the Player side, and the celebration is reported after the
            // success line.
            matchController.AddScore(BallPosession.Player);
            MatchEventsManager.ReportMatch(ReportID.CELEBRATION);
            MatchEventsManager.PlayMatchAnimation(MatchAnimationState.Celebration_1);
            MatchEventsManager.PlayCutsceneAnimation(MatchCutsceneState.Success);
            MatchEventsManager.MatchActionPhaseChanged(MatchActionPhase.Exit, 0.1f, 0.2f);
        }

        public override void OnMiniGameFailed()
        {
            roundController.PauseTick();
            // A missed shot is reported as SAVED and a missed header as HEADFAILED.
            MatchEventsManager.ReportMatch(playerMatchState == PlayerMatchState.Head ? ReportID.HEADFAILED : ReportID.SAVED);
            MatchEventsManager.PlayCutsceneAnimation(MatchCutsceneState.Failed);
            MatchEventsManager.MatchActionPhaseChanged(MatchActionPhase.Exit, 0.1f, 0.2f);
        }

        public override void EnterTutorial0()
        {
            Enter();
            // The tutorial step is counted only after Enter has run.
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
            OnMiniGameFailed();
        }

        public override void EnterTutorial1()
        {
            // Tutorial 1 follows tutorial 0's path, including the counter step.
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
