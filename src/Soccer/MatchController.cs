/*
 * Runs a single match scene: Awake takes the current fixture, Start builds the stadium, dresses
 * the player model, works out both teams' star levels and shows the intro, and OnEnable subscribes
 * handlers to MatchEventsManager events and starts the match music. Phase handlers (start, half
 * time, full time and both extra-time phases) each run a coroutine that stops play, stops the
 * scrolling field, waits a fixed time and then signals MatchEventsManager to move on. During play,
 * chance and success events add to per-match counters, which ExitMatch passes to missions, player
 * records and analytics. The static isPlay flag and the field-speed lock are the state shared
 * across these phases.
 */
using DarkTonic.MasterAudio;
using UnityEngine;
using System.Collections;
using SSBall;
using Soccer.Tournament;
using DG.Tweening;
using Soccer.utils;

namespace Soccer
{
    /// <summary>
    /// Holds one match's summary figures together with the fixture they belong to.
    /// </summary>
    public struct MatchResultData
    {
        public int goal;
   	    public int successChance;
        public int totalChance;
        public int assist;
        public int passes;
        public float rating;
        public FixtureMatch matchFixture;
        
        public MatchResultData(int goal, int successChance, int totalChance, int assist, int passes, float rating, FixtureMatch matchFixture)
        {
            this.goal = goal;
            this.successChance = successChance;
            this.totalChance = totalChance;
            this.assist = assist;
            this.passes = passes;
            this.rating = rating;
            this.matchFixture = matchFixture;
        }
    }

    /// <summary>
    /// Match scene controller; Awake must run before Start because Start reads currentFixtures.
    /// </summary>
    public class MatchController : MonoBehaviour {
        
    	public FixtureMatch currentFixtures;
        public Player player;
        public MatchState matchState;
        public MatchActionState matchActionState;
        /// <summary>
        /// Static, so it is shared by every instance and outlives the scene; true only between the
        /// end of the start delay and the next break in play.
        /// </summary>
        public static bool isPlay = false;

        /// <summary>
        /// Per-match counters: matchone_* count goals, assists and passes, matchchnce_* count
        /// chances per stat and matchprfrm_* count successful chances per stat.
        /// </summary>
        public int matchone_goal {get; private set;}
	    public int matchone_asst {get; private set;}
	    public int matchprfrm_str {get; private set;}
	    public int matchprfrm_skl {get; private set;}
	    public int matchprfrm_spd {get; private set;}
	    public int matchone_pass {get; private set;}
	    public int matchchnce_str {get; private set;}
	    public int matchchnce_skl {get; private set;}
	    public int matchchnce_spd {get; private set;}
        public int total_chance {get; private set;}

        public ScrollingUV suv;
        public VacuumShaderView v;
        public PlayerModelView p;
        public EnemyModelView e;

        void Awake() {
        	currentFixtures = TournamentModel.GetCurrentMatch();
        }

        [SerializeField]
        private GameObject[] stadiumPrefab;
        [SerializeField]
        private Transform stadiumParentTransform;
        public UIMatchIntro matchIntro;

        Team _opponentTeam;
        int _playerTeamStarLevel;
        int _opponentStarLevel;

        PlayerMatchState _currentPlayerChanceState;

        /// <summary>
        /// PlayerMatchState.Count is the starting value and also the value the 0 key restores in
        /// Update.
        /// </summary>
        public PlayerMatchState debugState = PlayerMatchState.Count;

        // Use this for initialization
        void Start () {
            // Tournament levels start at 1, so level 1 picks stadiumPrefab[0]; the level must lie
            // between 1 and the array length.
            Instantiate(stadiumPrefab[TournamentController
                    .GetTournamentLevel(currentFixtures.MatchOwner) - 1], stadiumParentTransform, false);


            player = GameManager.Instance.player;

            FindObjectOfType<RoundController>().Initialize(this);

            // The lock starts false, so this call goes through and the field starts at rest.
            OnSetFieldSpeed(0f);

            MatchEventsManager.SetMatchTeamName(new string[] {currentFixtures.HomeTeamName, currentFixtures.AwayTeamName});

            SendScoreEvent();

            p.ResetMatchModel((Hair)player.Equipment.GetItem(Item.Category.Hair), (FacialHair)player.Equipment.GetItem(Item.Category.FacialHair),
            TournamentData.GetTeamData(player.CurrentTeamName).JerseyName, (Boots)player.Equipment.GetItem(Item.Category.Boots));


            _opponentTeam = SoccerGameUtils.GetOpponentTeam(currentFixtures.HomeTeamName, currentFixtures.AwayTeamName);
            // Turns a 0–1 rating into 0–5 stars, for example 0.62 * 5 = 3.1, which rounds to 3.
            _opponentStarLevel = Mathf.RoundToInt(SoccerGameUtils.GetTeamOverallRatingPercentage(_opponentTeam.TeamName) * 5);

            // The player's team is whichever side of the fixture is not the opponent.
            string playerTeamName = (_opponentTeam.TeamName == currentFixtures.HomeTeamName) ? currentFixtures.AwayTeamName : currentFixtures.HomeTeamName;

            _playerTeamStarLevel = Mathf.RoundToInt(SoccerGameUtils.GetTeamOverallRatingPercentage(playerTeamName) * 5);

            matchIntro.Show();
        }

        DarkTonic.MasterAudio.PlaySoundResult bgm;

        void OnEnable() {
            AudioManager.Instance.Load();
            MatchEventsManager.OnEnterMatch += OnEnterMatch;
            MatchEventsManager.OnEnterHalfTime += OnEnterHalfTime;
            MatchEventsManager.OnEnterFullTime += OnEnterFullTime;
            MatchEventsManager.OnEnterExtraHalfTime += OnEnterExtraHalfTime;
            MatchEventsManager.OnEnterExtraFullTime += OnEnterExtraFullTime;
            MatchEventsManager.OnAddPlayerChance += OnGetChance;
            MatchEventsManager.OnPlayerChanceSuccess += OnChanceSuccess;
            MatchEventsManager.OnPlayerAssistSuccess += OnAssistSuccess;
            MatchEventsManager.OnSetFieldSpeed += OnSetFieldSpeed;
            MatchEventsManager.OnPlayerUpdateRecords += OnPlayerUpdateRecords;
            matchIntro.onHideComplete += _OnMatchIntroHide;
            MatchEventsManager.OnTriggerStateFixEvent += TriggerStateFix;
            MatchEventsManager.OnToggleFieldSpeedLock += ToggleFieldSpeedLock;
            // The sound handle is kept so OnDisable can stop this same BGM.
            bgm = AudioManager.PlaySound(AudioManager.AudioName.BGM_Match00);
        }

        /// <summary>
        /// Removes exactly the handlers OnEnable added, so a re-enabled controller never receives
        /// an event twice.
        /// </summary>
        void OnDisable() {
            MatchEventsManager.OnEnterMatch -= OnEnterMatch;
            MatchEventsManager.OnEnterHalfTime -= OnEnterHalfTime;
            MatchEventsManager.OnEnterFullTime -= OnEnterFullTime;
            MatchEventsManager.OnEnterExtraHalfTime -= OnEnterExtraHalfTime;
            MatchEventsManager.OnEnterExtraFullTime -= OnEnterExtraFullTime;
            MatchEventsManager.OnAddPlayerChance -= OnGetChance;
            MatchEventsManager.OnPlayerChanceSuccess -= OnChanceSuccess;
            MatchEventsManager.OnPlayerAssistSuccess -= OnAssistSuccess;
            MatchEventsManager.OnSetFieldSpeed -= OnSetFieldSpeed;
            MatchEventsManager.OnPlayerUpdateRecords -= OnPlayerUpdateRecords;
            MatchEventsManager.OnTriggerStateFixEvent -= TriggerStateFix;
            MatchEventsManager.OnToggleFieldSpeedLock -= ToggleFieldSpeedLock;
            matchIntro.onHideComplete -= _OnMatchIntroHide;
            AudioManager.StopSound(bgm);
        }

        void _OnMatchIntroHide(ui.generic.UIWindow window)
        {
        }

        public void OnEnterMatch() {

            AnalyticsSender.Instance.PlayMatchAnalyticsEvent(new MatchStartAnalyticsData(GameManager.Instance.player, currentFixtures, _playerTeamStarLevel, _opponentStarLevel));
            MatchEventsManager.PlayMatchAnimation(MatchAnimationState.Idle);
            matchState = MatchState.Enter;
            // The match animation and state are set at once, while field movement waits until
            // StartMatch has finished its delay.
            StartCoroutine(StartMatch());
        }
        

        IEnumerator StartMatch() {

            MatchEventsManager.SetCameraPosition(MatchCameraPosition.Main);
            MatchEventsManager.TriggerCameraAnimation(MatchCameraTrigger.Idle);
            MatchEventsManager.SetActiveBall(false);
            yield return new WaitForSeconds(2.0f);

            // The speed is set before the lock is toggled; if the lock were already on, this call
            // would be ignored.
            OnSetFieldSpeed(.2f);
            isPlay = true;
            MatchEventsManager.ToggleFieldSpeedLock();
            MatchEventsManager.StartMatch();
        }

        public void OnEnterHalfTime() {
            StartCoroutine(EnterHalfTime());
        }

        #region match states
        /// <summary>
        /// The speed is set to 0 before ToggleFieldSpeedLock, so the field stops first and the new
        /// lock state then decides whether later OnSetFieldSpeed calls go through.
        /// </summary>
        IEnumerator EnterHalfTime() {
            MatchEventsManager.DisableAnimationRunEvent();
            MatchEventsManager.DisableAnimationTrigger();
            MatchEventsManager.SetActiveBall(false);
            matchState = MatchState.HalfTime;
            isPlay = false;
            MatchEventsManager.ReportMatch(ReportID.HALFTIME);
            MatchEventsManager.MatchTextEffect(TextEffectType.HalfTime, false);
            OnSetFieldSpeed(0f);
            ToggleFieldSpeedLock();
            MatchEventsManager.PlayMatchAnimation(MatchAnimationState.Idle);
            yield return new WaitForSeconds(4.0f);
            MatchEventsManager.ExitHalfTime();
        }

        public void OnEnterFullTime() {
            StartCoroutine(EnterFullTime());
        }

        IEnumerator EnterFullTime() {

            MatchEventsManager.DisableAnimationRunEvent();
            MatchEventsManager.DisableAnimationTrigger();
            MatchEventsManager.SetActiveBall(false);
            matchState = MatchState.FullTime;
            MatchEventsManager.ReportMatch(ReportID.FULLTIME);
            isPlay = false;
            OnSetFieldSpeed(0f);
            ToggleFieldSpeedLock();
            MatchEventsManager.PlayMatchAnimation(MatchAnimationState.Idle);
            
            // A drawn cup match gets a 4-second pause instead of 2 before ExitFullTime, longer
            // than a match that ends with a result.
            if (TournamentController.isCupMatch(this.currentFixtures) && this.currentFixtures.IsDraw()) 
            {
                yield return new WaitForSeconds(4.0f);
            }
            else 
            {
                yield return new WaitForSeconds(2.0f);
            }

            MatchEventsManager.ExitFullTime();
        }

        public void OnEnterExtraHalfTime() {
            StartCoroutine(EnterExtraHalfTime());
        }

        IEnumerator EnterExtraHalfTime() {
            MatchEventsManager.DisableAnimationRunEvent();
            MatchEventsManager.DisableAnimationTrigger();
            MatchEventsManager.SetActiveBall(false);
            matchState = MatchState.ExtraTime1;
            MatchEventsManager.ReportMatch(ReportID.FULLTIME);
            isPlay = false;
            // Set only here; IsForcedPosession reports it from extra time onward, and no shown
            // code sets it back to false.
            isForcedPosession = true;

            OnSetFieldSpeed(0f);
            ToggleFieldSpeedLock();
            MatchEventsManager.PlayMatchAnimation(MatchAnimationState.Idle);
            yield return new WaitForSeconds(4.0f);
            MatchEventsManager.ExitExtraHalfTime();
        }

        public void OnEnterExtraFullTime() {
            StartCoroutine(EnterExtraFullTime());
        }

        IEnumerator EnterExtraFullTime() {
            MatchEventsManager.DisableAnimationRunEvent();
            MatchEventsManager.DisableAnimationTrigger();
            MatchEventsManager.SetActiveBall(false);
            matchState = MatchState.ExtraTime2;
            MatchEventsManager.ReportMatch(ReportID.FULLTIME);
            isPlay = false;
            OnSetFieldSpeed(0f);
            ToggleFieldSpeedLock();
            MatchEventsManager.PlayMatchAnimation(MatchAnimationState.Idle);
            yield return new WaitForSeconds(2.0f);
            MatchEventsManager.ExitExtraFullTime();
        }


        /// <summary>
        /// Sends the match counters on to missions, records the match as played, updates the league
        /// result and sends end-of-match analytics before raising ExitMatch.
        /// </summary>
        public void ExitMatch()
        {
            MatchEventsManager.DisableAnimationTrigger();
            MatchEventsManager.DisableAnimationRunEvent();

            //MissionManager Objective Trigger
            MissionManager.Instance.TriggerMission(MissionData.ObjectiveType.matchone_goal, matchone_goal);
            MissionManager.Instance.TriggerMission(MissionData.ObjectiveType.matchone_asst, matchone_asst);
            MissionManager.Instance.TriggerMission(MissionData.ObjectiveType.matchprfrm_str, matchprfrm_str);
            MissionManager.Instance.TriggerMission(MissionData.ObjectiveType.matchprfrm_spd, matchprfrm_spd);
            MissionManager.Instance.TriggerMission(MissionData.ObjectiveType.matchprfrm_skl, matchprfrm_skl);
            
            player.UpdateRecord(Player.RECORDS_MATCH_PLAYED, 1);

            //League match result
            MatchEventsManager.UpdateLeagueMatchResult();

            // The last three values are failed chances per stat, chances minus successes; for
            // example 5 strength chances with 3 successes gives 2.
            AnalyticsSender.Instance.EndMatchAnalyticsEvent(new MatchEndAnalyticsData(player, currentFixtures, player.Mood, _playerTeamStarLevel, _opponentStarLevel, matchprfrm_str, matchprfrm_skl, matchprfrm_spd, matchchnce_str - matchprfrm_str, matchchnce_skl - matchprfrm_skl, matchchnce_spd - matchprfrm_spd));

            // Reads the fixture again from TournamentModel, not from the cached currentFixtures,
            // to choose between the exhibition and the normal activity mission.
            if(TournamentController.isExhibitionMatch(TournamentModel.GetCurrentMatch()))
                MissionManager.Instance.TriggerMission(MissionData.ObjectiveType.actv_exhb, 1);
            else
                MissionManager.Instance.TriggerMission(MissionData.ObjectiveType.actv_mtch, 1);

            MatchEventsManager.ExitMatch();
        }

        /// <summary>
        /// Each call adds to total_chance, even for a state not listed below; Dribble and Mark
        /// count as strength, Head and Pass as speed, and Shoot and Tackle as skill.
        /// </summary>
        public void OnGetChance(PlayerMatchState playerMatchState)
        {
            total_chance++;

            if(playerMatchState == PlayerMatchState.Dribble)
            {
                matchchnce_str++;
            }
            else if(playerMatchState == PlayerMatchState.Head)
            {
                matchchnce_spd++;
            }
            else if(playerMatchState == PlayerMatchState.Mark)
            {
                matchchnce_str++;
            }
            else if(playerMatchState == PlayerMatchState.Pass)
            {
                matchchnce_spd++;
            }
            else if(playerMatchState == PlayerMatchState.Shoot)
            {
                matchchnce_skl++;
            }
            else if(playerMatchState == PlayerMatchState.Tackle)
            {
                matchchnce_skl++;
            }   
        }

        /// <summary>
        /// Uses the same stat mapping as OnGetChance, so each matchprfrm_* value can never be
        /// higher than its matchchnce_* value; Head and Shoot also count as goals and Pass as a
        /// completed pass.
        /// </summary>
        public void OnChanceSuccess(PlayerMatchState playerMatchState)
        {
            string playerMatchStateRecord = string.Empty;
            if(playerMatchState == PlayerMatchState.Dribble) 
            {
                matchprfrm_str++;
                playerMatchStateRecord = Player.RECORDS_DRIBBLE_SUCCESS;
            }
            else if(playerMatchState == PlayerMatchState.Head) 
            {
                MissionManager.Instance.TriggerMission(MissionData.ObjectiveType.matchtotal_goal, 1);
                matchone_goal++;
                matchprfrm_spd++;
                playerMatchStateRecord = Player.RECORDS_HEADING_SUCCESS;
            }
            else if(playerMatchState == PlayerMatchState.Mark) 
            {
                playerMatchStateRecord = Player.RECORDS_MARKING_SUCCESS;
                matchprfrm_str++;
            }
            else if(playerMatchState == PlayerMatchState.Pass) 
            {
                matchprfrm_spd++;
                matchone_pass++;
                playerMatchStateRecord = Player.RECORDS_PASSING_SUCCESS;
            }
            else if(playerMatchState == PlayerMatchState.Shoot) 
            {
                MissionManager.Instance.TriggerMission(MissionData.ObjectiveType.matchtotal_goal, 1);
                matchone_goal++;
                matchprfrm_skl++;
                playerMatchStateRecord = Player.RECORDS_SHOOT_SUCCESS;
            }
            else if(playerMatchState == PlayerMatchState.Tackle) 
            {
                matchprfrm_skl++;
                playerMatchStateRecord = Player.RECORDS_TACKLING_SUCCESS;
            }   

            player.UpdateRecord(playerMatchStateRecord, 1);
        }

        /// <summary>
        /// The builder is reused for every score update and cleared each time, so text from an
        /// earlier score never remains.
        /// </summary>
        StringFast scoreString = new StringFast(100);
        public void SendScoreEvent()
        {
            scoreString.Clear();
            // With HomeScore 2 and AwayScore 1 this gives "2 - 1".
            scoreString.Append(currentFixtures.HomeScore).Append(" - ").Append(currentFixtures.AwayScore);

            MatchEventsManager.UpdateMatchScore(scoreString.ToString());
        }

        public int GetScore(BallPosession ballPosession)
        {
            // Any value other than Away, including Player, returns the home score.
            return (ballPosession == BallPosession.Away) ? currentFixtures.AwayScore : currentFixtures.HomeScore;
        }

        /// <summary>
        /// Reports the goal, adds it to the correct side of the fixture and then sends the new
        /// score text.
        /// </summary>
        public void AddScore(BallPosession ballPosession) {
            MatchEventsManager.ReportMatch(ReportID.GOAL);

            bool isHomeScore = false;
            if(ballPosession == BallPosession.Home)
            {
                isHomeScore = true;
            }
            else if(ballPosession == BallPosession.Away)
            {
                isHomeScore = false;
            }
            else if(ballPosession == BallPosession.Player)
            {
                // A Player goal counts for the side whose name matches the player's team; if
                // neither name matches, isHomeScore stays false and the away side gets the goal.
                if(player.CurrentTeamName == currentFixtures.HomeTeamName)
                    isHomeScore = true;
                else if(player.CurrentTeamName == currentFixtures.AwayTeamName)
                    isHomeScore = false;
            }

            currentFixtures.AddScore(isHomeScore);

            SendScoreEvent();
        }

        public void OnAssistSuccess() {
            MissionManager.Instance.TriggerMission(MissionData.ObjectiveType.matchtotal_asst, 1);
            matchone_asst++;
            player.UpdateRecord(Player.RECORDS_ASSIST_SUCCESS, 1);
        }
        #endregion

        /// <summary>
        /// A flip-flop instead of a set/clear pair, so its state depends on how many times it has
        /// been toggled since the scene started.
        /// </summary>
        bool isFieldSpeedLocked;
        public void ToggleFieldSpeedLock() {
            isFieldSpeedLocked = !isFieldSpeedLocked;
        }

        public void OnSetFieldSpeed(float scrollSpeed) {
            if(!isFieldSpeedLocked)
            {
                // Both views get the same speed with different scale and sign, for example 0.2
                // gives a UV scroll speed of 2 and a move speed of -0.2.
                suv.scrollSpeed = scrollSpeed * 10;
                v.moveSpeed = -scrollSpeed;
            }
        }

        public void OnPlayerUpdateRecords(string recordsId, int recordsValue) {
            player.UpdateRecord(recordsId, recordsValue);
        }

        public void TriggerStateFix() {
            StartCoroutine(StateFix());
        }

        /// <summary>
        /// Waits one frame before resetting the run event and playing Run again.
        /// </summary>
        IEnumerator StateFix() {
            yield return null;
            MatchEventsManager.ResetRunEvent();
            MatchEventsManager.PlayMatchAnimation(MatchAnimationState.Run);
        }

        void Update() {

            if(Input.GetKeyDown(KeyCode.Alpha0)) debugState = PlayerMatchState.Count;
            else if(Input.GetKeyDown(KeyCode.Alpha1)) debugState = PlayerMatchState.Dribble;
            else if(Input.GetKeyDown(KeyCode.Alpha2)) debugState = PlayerMatchState.Head;
            else if(Input.GetKeyDown(KeyCode.Alpha3)) debugState = PlayerMatchState.Mark;
            else if(Input.GetKeyDown(KeyCode.Alpha4)) debugState = PlayerMatchState.Pass;
            else if(Input.GetKeyDown(KeyCode.Alpha5)) debugState = PlayerMatchState.Shoot;
            else if(Input.GetKeyDown(KeyCode.Alpha6)) debugState = PlayerMatchState.Tackle;
            else if(Input.GetKeyDown(KeyCode.Alpha9))
            {
                currentFixtures.HomeScore = 0;
                currentFixtures.AwayScore = 0;
            }
            else if(Input.GetKeyDown(KeyCode.I)) ExitMatch();
        }

        bool isForcedPosession;

        public bool IsForcedPosession()
        {
            return isForcedPosession;
        }

        public bool IsForcedLeading()
        {
            // True whenever the two scores differ, whichever side is ahead.
            return (Mathf.Abs(currentFixtures.AwayScore - currentFixtures.HomeScore) > 0);
        }

        public string GetForcedPosession()
        {
            // Always gives the home team's name, whatever the score.
            return currentFixtures.HomeTeamName;
        }
    }
}
