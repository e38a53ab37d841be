using Soccer.Tournament;
using SSBall;

namespace Soccer
{
    /// <summary>
    /// Finishing phase. With the ball the player shoots or heads through a tap mini-game, and a
    /// success is a goal. When a team has the ball (a team-mate after the player's pass, or the
    /// opponent) the attack is played out by the match formula; a team-mate's goal after a pass is
    /// the player's assist. Every finish leads to a NewAction.
    /// </summary>
    public class FinishingState : MatchActionState
    {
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
                MatchEventsManager.ReportMatch(attackingSide == BallPosession.Home ? ReportID.HOMEPUSH : ReportID.AWAYPUSH);
            }
            MatchEventsManager.MatchActionPhaseChanged(MatchActionPhase.Execute, 1.2f, 2.4f);
        }

        public override void Execute()
        {
            if (IsPlayerFinishing)
            {
                roundController.PauseTick();
                if (playerMatchState == PlayerMatchState.Head)
                {
                    SetMiniGameData(MinigameData.GetStateSequenceTapData(10f, 0));
                    MatchEventsManager.SetCameraPosition(MatchCameraPosition.Heading);
                }
                else
                {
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
            MatchEventsManager.MatchActionPhaseChanged(MatchActionPhase.Exit, 1.2f, 2.4f);
        }

        public override void Exit()
        {
            if (IsPlayerFinishing)
            {
                MatchEventsManager.SetCameraPosition(MatchCameraPosition.Main);
                MatchEventsManager.TriggerCameraAnimation(MatchCameraTrigger.Idle);
                MatchEventsManager.MatchCutsceneEnd();
                MatchEventsManager.SetMatchSpeed(1);
            }
            MatchEventsManager.SetActiveBall(false);
            MatchEventsManager.PlayMatchAnimation(MatchAnimationState.Run);
            MatchEventsManager.MatchActionStateChanged(MatchActionType.NewAction, MatchActionType.Finishing,
                playerMatchState, BallPosession.Home, true, 3.2f, 8.4f);
        }

        public override void OnMiniGameSuccess()
        {
            roundController.PauseTick();
            isSuccess = true;
            MatchEventsManager.PlayerChanceSuccess(playerMatchState);
            MatchEventsManager.ReportMatch(playerMatchState == PlayerMatchState.Head ? ReportID.HEADSUCCESS : ReportID.SHOOTSUCCESS);
            matchController.AddScore(BallPosession.Player);
            MatchEventsManager.ReportMatch(ReportID.CELEBRATION);
            MatchEventsManager.PlayMatchAnimation(MatchAnimationState.Celebration_1);
            MatchEventsManager.PlayCutsceneAnimation(MatchCutsceneState.Success);
            MatchEventsManager.MatchActionPhaseChanged(MatchActionPhase.Exit, 0.1f, 0.2f);
        }

        public override void OnMiniGameFailed()
        {
            roundController.PauseTick();
            MatchEventsManager.ReportMatch(playerMatchState == PlayerMatchState.Head ? ReportID.HEADFAILED : ReportID.SAVED);
            MatchEventsManager.PlayCutsceneAnimation(MatchCutsceneState.Failed);
            MatchEventsManager.MatchActionPhaseChanged(MatchActionPhase.Exit, 0.1f, 0.2f);
        }
    }
}
