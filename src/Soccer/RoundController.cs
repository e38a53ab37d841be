/*
 * Runs the timed periods of a match as a coroutine and steps a four-state match action machine on
 * random delays. Initialize must be called first to build the NewAction, Middle, Defense and
 * Finishing states; a match-start or period-exit event then calls StartRound, which enters
 * NewAction with Dribble and starts MatchTicker. Each frame the ticker adds scaled time to the
 * round clock and the tick delay, refreshes the shown time, raises the period-end event once the
 * clock reaches the period length, and calls DoEnter, DoExecute or DoExit on the current state
 * when the tick delay is due. Period-exit events start the next period or leave the match, while
 * pause, cutscene and mini-game events gate the loop.
 */
using System.Collections;
using com.kleberswf.lib.core;
using UnityEngine;

namespace Soccer
{
    public class RoundController : MonoBehaviour
    {
        public int tutorialCounter;
        private const float HalfTime = 45f;
        private const float ExtraTime = 15f;
        public float roundTime;
        private float targetTickDelay;
        private float currentTickDelay;
        private MatchController matchController;
        public BallPosession BallPosession;
        public BallController BallController;
        public MatchActionPhase currentMatchActionPhase;
        public MatchActionState currentMatchActionState;
        public PlayerMatchState currentPlayerMatchState;
        public GameObject[] playerGameObject;
        private NewActionState newActionState;
        private MiddleState middleState;
        private DefenseState defenseState;
        private FinishingState finishingState;
        /// <summary>
        /// Scales real seconds into round-clock units: at 3 a 45-unit half lasts 15 real seconds,
        /// at 6 it lasts 7.5.
        /// </summary>
        private int matchSpeed = 3;
        public float minDelay = 1.0f;
        public float maxDelay = 3.0f;
        /// <summary>
        /// isTicking freezes the whole ticker loop, clock and tick delay alike; isTimerPaused stops
        /// only the round clock while the tick delay keeps counting.
        /// </summary>
        private bool isTicking = true;
        private bool isTimerPaused;
        private float roundDuration;

        [SerializeField]
        private GameObject fieldGameObject;
        public UITrainingIntro trainingIntro;

        public void Initialize(MatchController matchController)
        {
            this.matchController = matchController;
            BallController.Initialize();

            // This assigns the parameter, not the field: the field keeps the passed controller,
            // while the four states are built from the MatchController found in the scene.
            matchController = FindObjectOfType<MatchController>();
            newActionState = new NewActionState(matchController, this, matchController.currentFixtures);
            middleState = new MiddleState(matchController, this, matchController.currentFixtures);
            defenseState = new DefenseState(matchController, this, matchController.currentFixtures);
            finishingState = new FinishingState(matchController, this, matchController.currentFixtures);
        }

        #region Events Register

        private void OnEnable()
        {
            // Match modes other than these three keep whatever matchSpeed already holds.
            if (GameValues.matchMode == MatchMode.Normal)
            {
                matchSpeed = 3;
            }
            else if (GameValues.matchMode == MatchMode.Tutorial0)
            {
                matchSpeed = 6;
            }
            else if (GameValues.matchMode == MatchMode.Tutorial1)
            {
                matchSpeed = 6;
            }

            MatchEventsManager.OnStartMatch += OnStartMatch;
            MatchEventsManager.OnExitHalfTime += OnExitHalfTime;
            MatchEventsManager.OnExitFullTime += OnExitFullTime;
            MatchEventsManager.OnExitExtraHalfTime += OnExitExtraHalfTime;
            MatchEventsManager.OnExitExtraFullTime += OnExitExtraFullTime;
            MatchEventsManager.OnMatchMiniGameStart += OnMatchMiniGameStart;
            MatchEventsManager.OnMatchMiniGameFinish += OnMatchMiniGameFinish;
            MatchEventsManager.OnMatchActionStateChanged += OnMatchActionStateChanged;
            MatchEventsManager.OnMatchActionPhaseChanged += OnMatchActionPhaseChanged;
            MatchEventsManager.OnPauseTick += PauseTick;
            MatchEventsManager.OnResumeTick += ResumeTick;
            MatchEventsManager.OnCutsceneIntroBegin += CutsceneIntroBegin;
            MatchEventsManager.OnSetCameraPosition += OnSetCameraPosition;
            MatchEventsManager.OnCutsceneIntroEnd += OnCutsceneIntroEnd;
            MatchEventsManager.OnMatchCutsceneStart += OnMatchCutsceneStart;
            MatchEventsManager.OnMatchCutsceneEnd += OnMatchCutsceneEnd;
        }

        private void OnDisable()
        {
            MatchEventsManager.OnStartMatch -= OnStartMatch;
            MatchEventsManager.OnExitHalfTime -= OnExitHalfTime;
            MatchEventsManager.OnExitFullTime -= OnExitFullTime;
            MatchEventsManager.OnExitExtraHalfTime -= OnExitExtraHalfTime;
            MatchEventsManager.OnExitExtraFullTime -= OnExitExtraFullTime;
            MatchEventsManager.OnMatchMiniGameStart -= OnMatchMiniGameStart;
            MatchEventsManager.OnMatchMiniGameFinish -= OnMatchMiniGameFinish;
            MatchEventsManager.OnMatchActionStateChanged -= OnMatchActionStateChanged;
            MatchEventsManager.OnMatchActionPhaseChanged -= OnMatchActionPhaseChanged;
            MatchEventsManager.OnPauseTick -= PauseTick;
            MatchEventsManager.OnResumeTick -= ResumeTick;
            MatchEventsManager.OnCutsceneIntroBegin -= CutsceneIntroBegin;
            MatchEventsManager.OnSetCameraPosition -= OnSetCameraPosition;
            MatchEventsManager.OnCutsceneIntroEnd -= OnCutsceneIntroEnd;
            MatchEventsManager.OnMatchCutsceneStart -= OnMatchCutsceneStart;
            MatchEventsManager.OnMatchCutsceneEnd -= OnMatchCutsceneEnd;
        }

        #endregion

        #region Animation state and cutscene related.

        private void CutsceneIntroBegin()
        {
            trainingIntro.ShowIntro(currentMatchActionState.playerMatchState);
        }
        #endregion

        #region Tick and interval setter

        private void ResetTickDelay(float minTickDelay, float maxTickDelay, bool isTimerPaused)
        {
            currentTickDelay = 0;

            // The delay is a float between both bounds and is counted in scaled time, so 1.2 to
            // 8.4 in normal mode at speed 3 is 0.4 to 2.8 real seconds.
            targetTickDelay = Random.Range(minTickDelay, maxTickDelay);
            this.isTimerPaused = isTimerPaused;
        }

        #endregion

        #region Round start and endings.

        private void StartRound(RoundType roundType)
        {
            isTimerPaused = false;
            if (GameValues.matchMode == MatchMode.Normal)
            {
                ResetTickDelay(1.2f, 8.4f, false);
                OnMatchActionStateChanged(
                     MatchActionType.NewAction,
                     MatchActionType.NewAction,
                     PlayerMatchState.Dribble,
                     BallPosession.Home,
                     false, 1f, 2.0f);
            }
            else
            {
                // In tutorial modes this static flag records whether the player's current team is
                // the home side of the current fixture.
                MatchActionState.isTutorialPlayerHome = matchController.currentFixtures.HomeTeamName.Equals(Singleton<GameManager>.Instance.player.CurrentTeamName);

                ResetTickDelay(8.2f, 8.4f, false);

                OnMatchActionStateChanged(
                     MatchActionType.NewAction,
                     MatchActionType.NewAction,
                     PlayerMatchState.Dribble,
                     BallPosession.Home,
                     false, 6.0f, 7.0f);
            }
            StartCoroutine(MatchTicker(roundType));
        }

        public void OnStartMatch()
        {
            StartRound(RoundType.FirstHalf);
        }

        public void OnExitHalfTime()
        {
            MatchEventsManager.ResetRunEvent();
            StartRound(RoundType.SecondHalf);
        }

        public void OnExitFullTime()
        {
            MatchEventsManager.ResetRunEvent();
            // A drawn cup match goes on to extra time; any other result leaves the match.
            if (TournamentController.isCupMatch(matchController.currentFixtures) && matchController.currentFixtures.IsDraw())
            {
                StartRound(RoundType.FirstExtra);
            }
            else
            {
                matchController.ExitMatch();
            }
        }

        public void OnExitExtraHalfTime()
        {
            MatchEventsManager.ResetRunEvent();
            StartRound(RoundType.SecondExtra);
        }

        public void OnExitExtraFullTime()
        {
            MatchEventsManager.ResetRunEvent();
             // After extra time the match ends whatever the score.
             matchController.ExitMatch();
        }

        public void SkipTime()
        {
            // Sets the clock to the full length; on its next frame the ticker treats the round as
            // over.
            roundTime = roundDuration;
        }

        IEnumerator MatchTicker(RoundType roundType)
        {
            MatchEventsManager.EnableAnimationTrigger();
            float timeAddition = 0;
            roundTime = 0;
            matchController.matchState = MatchState.Play;
            AudioManager.PlaySound(AudioManager.AudioName.SFX_MatchStart);
            VacuumShaderView.ToggleCurveState(true);
            if (roundType == RoundType.FirstHalf)
            {
                roundDuration = HalfTime;
            }
            else if (roundType == RoundType.SecondHalf)
            {
                // timeAddition offsets the shown clock so the second half counts from 45 and the
                // extra periods from 90 and 105.
                timeAddition = HalfTime;
                roundDuration = HalfTime;
            }
            else if (roundType == RoundType.FirstExtra)
            {
                timeAddition = 90;
                roundDuration = ExtraTime;
            }
            else if (roundType == RoundType.SecondExtra)
            {
                timeAddition = 105;
                roundDuration = ExtraTime;
            }

            // Kickoff shows whole minutes padded to two digits, e.g. 0 gives 00:00 and 45 gives
            // 45:00.
            MatchEventsManager.SetMatchTime(StringGenerator.GenerateMatchReport(new string[] { ((int)timeAddition < 10 ? "0" : string.Empty) + (int)timeAddition + ":" + "00" }));
            MatchEventsManager.ReportMatch(ReportID.KICKOFF);
            MatchEventsManager.ToggleFieldSpeedLock();

            MatchEventsManager.SetFieldSpeed(0.2f);
            bool isOver = false;
            int printTick = 0;
            MatchEventsManager.PlayMatchAnimation(MatchAnimationState.Run);
            // The loop ends only when matchState leaves Play, which this coroutine never sets
            // itself.
            while (matchController.matchState == MatchState.Play)
            {
                // Taken before the pause wait, so the first frame after a resume adds the delta of
                // the frame that began waiting.
                float deltaTime = Time.deltaTime * matchSpeed;

                while (!isTicking)
                {
                    yield return null;   
                }

                if (!isTimerPaused)
                {
                    roundTime += deltaTime;
                }

                currentTickDelay += deltaTime;

                if (roundTime >= roundDuration)
                {
                    roundTime = roundDuration;
                    isOver = true;
                }

                // printTick counts 1 to 11 before resetting, so the clock text refreshes on every
                // eleventh frame.
                if (++printTick > 10)
                {
                    printTick = 0;
                    SetMatchTime(roundTime, timeAddition);
                }

                if (isOver)
                {
                    // Shows the clamped final time before raising the period-end event that
                    // matches roundType.
                    SetMatchTime(roundTime, timeAddition);

                    AudioManager.PlaySound(AudioManager.AudioName.SFX_MatchEnd);
                    if (roundType == RoundType.FirstHalf)
                    {
                        MatchEventsManager.EnterHalfTime();
                    }
                    else if (roundType == RoundType.SecondHalf)
                    {
                        MatchEventsManager.EnterFullTime();
                    }
                    else if (roundType == RoundType.FirstExtra)
                    {
                        MatchEventsManager.EnterExtraHalfTime();
                    }
                    else if (roundType == RoundType.SecondExtra)
                    {
                        MatchEventsManager.EnterExtraFullTime();
                    }
                    MatchEventsManager.SetAnimatorSpeed(1f);
                }

                // currentTickDelay is zeroed only in ResetTickDelay, so the phase call repeats
                // each frame until StartRound, a state change or a phase change resets it;
                // clearing isTimerPaused here restarts a clock a phase change had stopped.
                if (currentTickDelay >= targetTickDelay)
                {
                    isTimerPaused = false;
                    if(currentMatchActionPhase == MatchActionPhase.Enter)
                    {
                        currentMatchActionState.DoEnter();
                    }
                    else if(currentMatchActionPhase == MatchActionPhase.Execute)
                    {
                        currentMatchActionState.DoExecute();
                    }
                    else if (currentMatchActionPhase == MatchActionPhase.Exit)
                    {
                        currentMatchActionState.DoExit();
                    }
                }

                yield return null;
            }

            MatchEventsManager.SetMatchSpeed(1f);
            MatchEventsManager.SetFieldSpeed(0);

            AudioManager.PlaySound(AudioManager.AudioName.SFX_MatchEnd);
        }

        private void SetMatchTime(float roundTime, float timeAddition)
        {
            // The clock's fraction in hundredths becomes seconds: roundTime 12.345 gives 1234,
            // then 34, then 20 seconds, and with timeAddition 45 the text reads 57:20.
            var seconds = (int)(roundTime * 100);
            seconds = (int)((seconds % 100) * 0.6f);
            var minutes = (int)roundTime + (int)timeAddition;
            var time = ((minutes < 10 ? "0" : string.Empty) + minutes + ":" +
                       (seconds < 10 ? "0" : string.Empty) + seconds);
            MatchEventsManager.SetMatchTime(StringGenerator.GenerateMatchReport(new string[] { time }));
        }

        #endregion

        #region Action state changes

        /// <summary>
        /// Called from the action-state event and directly by StartRound; an action type not listed
        /// keeps the current state object, which still takes the new previous type and restarts at
        /// Enter.
        /// </summary>
        private void OnMatchActionStateChanged(MatchActionType matchActionType,
            MatchActionType previousMatchActionType,
            PlayerMatchState nextPlayerState,
            BallPosession ballPosession,
            bool isAnimationDelay,
            float minTickDelay, float maxTickDelay)
        {
            BallPosession = ballPosession;
            currentMatchActionPhase = MatchActionPhase.Enter;

            if (matchActionType == MatchActionType.NewAction)
            {
                currentMatchActionState = newActionState;
            }
            else if (matchActionType == MatchActionType.Defense)
            {
                currentMatchActionState = defenseState;
            }
            else if (matchActionType == MatchActionType.Middle)
            {
                currentMatchActionState = middleState;
            }
            else if (matchActionType == MatchActionType.Finishing)
            {
                currentMatchActionState = finishingState;
            }


            currentPlayerMatchState = nextPlayerState;
            currentMatchActionState.previousMatchActionType = previousMatchActionType;
            currentMatchActionPhase = MatchActionPhase.Enter;
            ResetTickDelay(minTickDelay, maxTickDelay, false);
        }

        private void OnMatchActionPhaseChanged(MatchActionPhase matchActionPhase, float minTickDelay, float maxTickDelay)
        {
            currentMatchActionPhase = matchActionPhase;
            // Unlike a state change this stops the round clock, which stays stopped until the next
            // due tick clears isTimerPaused.
            ResetTickDelay(minTickDelay, maxTickDelay,true);
        }

        #endregion

        #region setting Resuming ticks, Match Cutscene Start

        public void PauseTick()
        {
            isTicking = false;
        }

        public void ResumeTick()
        {
            isTicking = true;
        }

        public void OnMatchCutsceneStart()
        {
            // Ticking stops and the field is hidden; OnMatchCutsceneEnd does not resume ticking,
            // which waits for ResumeTick or a finished mini-game.
            PauseTick();
            VacuumShaderView.ToggleCurveState(false);
            fieldGameObject.SetActive(false);
        }

        public void OnMatchCutsceneEnd()
        {
            fieldGameObject.SetActive(true);
            VacuumShaderView.ToggleCurveState(true);
        }

        #endregion

        #region Extra mini games and intro with match actions.

        public void OnMatchMiniGameStart(PlayerMatchState playerMatchState, object miniGameData)
        {
        }

        private void OnCutsceneIntroEnd()
        {
            currentMatchActionState.MatchMiniGameStart();
        }

        public void OnMatchMiniGameFinish(bool isSuccess)
        {
            // Ticking resumes before the outcome is handed to the current action state.
            ResumeTick();
            if (isSuccess)
            {
                currentMatchActionState.DoMiniGameSuccess();
            }
            else
            {
                currentMatchActionState.DoMiniGameFailed();
            }
        }

        #endregion

        private void OnSetCameraPosition(MatchCameraPosition matchCameraPosition)
        {
            for (int i = 0; i < (int)MatchCameraPosition.Count; i++)
            {
                // Only the player object at the camera position's index stays active, so
                // playerGameObject needs at least Count entries.
                playerGameObject[i].SetActive(i == (int)matchCameraPosition);
            }
        }
    }

}
