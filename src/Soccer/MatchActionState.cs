/*
 * Base class for the steps of a match action state machine, each with enter, execute and exit
 * hooks plus mini-game success and failure callbacks. The constructor reads GameValues.matchMode
 * once and binds the DoEnter, DoExecute, DoExit, DoMiniGameSuccess and DoMiniGameFailed delegates
 * to the normal, Tutorial0 or Tutorial1 set of virtual methods. Callers therefore invoke the
 * delegates, and subclasses override whichever set they support. All hooks are empty by default.
 */
using Soccer.Tournament;

namespace Soccer
{
    public abstract class MatchActionState
    {
        public PlayerMatchState playerMatchState;
        public MatchActionType previousMatchActionType;
        /// <summary>
        /// Static, so the value is shared by every state instance; the tutorial states use it to
        /// pick Home or Away possession.
        /// </summary>
        public static bool isTutorialPlayerHome;

        protected MatchController matchController;
        protected RoundController roundController;
        protected FixtureMatch matchTeam;
        /// <summary>
        /// MiddleState resets it on enter, sets it on mini-game success and reads it on exit to
        /// choose the next state.
        /// </summary>
        protected bool isSuccess;
        public MatchActionType matchActionType;
        protected object miniGameData;

        public delegate void SingleEvent();

        public SingleEvent DoEnter;
        public SingleEvent DoExecute;
        public SingleEvent DoExit;
        public SingleEvent DoMiniGameSuccess;
        public SingleEvent DoMiniGameFailed;

        public MatchActionState(MatchController matchController, RoundController roundController, FixtureMatch matchTeam)
        {
            this.matchController = matchController;
            this.roundController = roundController;
            this.matchTeam = matchTeam;

            // The mode is read only here, so a later change to GameValues.matchMode does not
            // rebind an existing state; any other mode leaves all five delegates null.
            if (GameValues.matchMode == MatchMode.Normal)
            {
                DoEnter += Enter;
                DoExecute += Execute;
                DoExit += Exit;
                DoMiniGameSuccess += OnMiniGameSuccess;
                DoMiniGameFailed += OnMiniGameFailed;
            } 
            else if (GameValues.matchMode == MatchMode.Tutorial0)
            {
                DoEnter += EnterTutorial0;
                DoExecute += ExecuteTutorial0;
                DoExit += ExitTutorial0;
                DoMiniGameSuccess += OnMiniGameSuccessTutorial0;
                DoMiniGameFailed += OnMiniGameFailedTutorial0;
            }
            else if (GameValues.matchMode == MatchMode.Tutorial1)
            {
                DoEnter += EnterTutorial1;
                DoExecute += ExecuteTutorial1;
                DoExit += ExitTutorial1;
                DoMiniGameSuccess += OnMiniGameSuccessTutorial1;
                DoMiniGameFailed += OnMiniGameFailedTutorial1;
            }
        }

        public void SetMiniGameData(object miniGameData)
        {
            this.miniGameData = miniGameData;
        }

        /// <summary>
        /// Sends the current playerMatchState with whatever data SetMiniGameData stored last, so
        /// the data must be set first.
        /// </summary>
        public void MatchMiniGameStart()
        {
            MatchEventsManager.MatchMiniGameStart(playerMatchState, miniGameData);
        }

        public virtual void Enter()
        {
        }

        public virtual void Execute()
        {
        }

        public virtual void Exit()
        {
        }

        public virtual void OnMiniGameSuccess()
        {
        }

        public virtual void OnMiniGameFailed()
        {
        }

        public virtual void EnterTutorial0()
        {
        }

        public virtual void ExecuteTutorial0()
        {
        }

        public virtual void ExitTutorial0()
        {
        }

        public virtual void OnMiniGameSuccessTutorial0()
        {
        }

        public virtual void OnMiniGameFailedTutorial0()
        {
        }

        public virtual void EnterTutorial1()
        {
        }

        public virtual void ExecuteTutorial1()
        {
        }

        public virtual void ExitTutorial1()
        {
        }

        public virtual void OnMiniGameSuccessTutorial1()
        {
        }

        public virtual void OnMiniGameFailedTutorial1()
        {
        }
    }
}
