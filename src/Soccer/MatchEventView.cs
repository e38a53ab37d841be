/*
 * Connects match mini-games to the tap-input adapters: when MatchEventsManager announces a
 * mini-game for a player state, the matching adapter plays it with the given data, and when
 * GameEventsManager reports a finished match event, only its success flag is passed back through
 * MatchMiniGameFinish.
 */
using DG.Tweening;
using SSBall;
using UnityEngine;
namespace Soccer
{
    public class MatchEventView : MonoBehaviour {

        public StateTapAdapter stateTapAdapter;
        public StateSequenceTapAdapter stateSequenceTapAdapter;
        public StateRapidTapAdapter stateRapidTapAdapter;
        public StateHoldAndReleaseAdapter stateHoldAndReleaseAdapter;
        public StateSizingTapAdapter stateSizingTapAdapter;
        public StateShrinkingTapAdapter stateShrinkingTapAdapter;

        void OnEnable()
        {
            GameEventsManager.OnMatchEventFinishEvent += GameEventsManager_OnMatchEventFinishEvent;
            MatchEventsManager.OnMatchMiniGameStart += OnMatchMiniGameStart;
        }

        void OnDisable()
        {
            GameEventsManager.OnMatchEventFinishEvent -= GameEventsManager_OnMatchEventFinishEvent;
            MatchEventsManager.OnMatchMiniGameStart -= OnMatchMiniGameStart;
        }

        /// <summary>
        /// The event, the result data and everything else are dropped; only isSuccess is passed on.
        /// </summary>
        void GameEventsManager_OnMatchEventFinishEvent(PlayerStateControl matchEvent, bool isSuccess, ControlResult data = default(ControlResult))
        {
             MatchEventsManager.MatchMiniGameFinish(isSuccess);
        }

        /// <summary>
        /// Dribble and Mark use rapid tap, Pass and Head use sequence tap, and Shoot and Tackle use
        /// shrinking tap; miniGameData must be of the matching adapter's Data type, otherwise the
        /// cast throws InvalidCastException, and any other state plays nothing.
        /// </summary>
        void OnMatchMiniGameStart(PlayerMatchState playerMatchState, object miniGameData)
        {
            if(playerMatchState == PlayerMatchState.Dribble)
                stateRapidTapAdapter.PlayState((StateRapidTap.Data)miniGameData);
            else if(playerMatchState == PlayerMatchState.Pass)
                stateSequenceTapAdapter.PlayState((StateSequenceTap.Data)miniGameData);
            else if(playerMatchState == PlayerMatchState.Shoot)
                stateShrinkingTapAdapter.PlayState((StateShrinkingTap.Data)miniGameData);
            else if(playerMatchState == PlayerMatchState.Tackle)
                stateShrinkingTapAdapter.PlayState((StateShrinkingTap.Data)miniGameData);
            else if(playerMatchState == PlayerMatchState.Mark)
                stateRapidTapAdapter.PlayState((StateRapidTap.Data)miniGameData);
            else if(playerMatchState == PlayerMatchState.Head)
                stateSequenceTapAdapter.PlayState((StateSequenceTap.Data)miniGameData);
        }
    }
}
