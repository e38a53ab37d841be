using Teltebex.SM;
using UnityEngine;

namespace SSBall
{
	/// <summary>
	/// Starts its mini-game state with the data it is given. When the state succeeds or fails, the
	/// state is left and the match event is finished for the player state this mini-game tests.
	/// </summary>
	public abstract class BaseStateAdapter<T> : MonoBehaviour
	{
		[SerializeField]
		protected BaseStateControl state;

		[SerializeField]
		protected PlayerStateControl playerState;

		protected virtual void Awake()
		{
			state.gameObject.SetActive(false);
		}

		public void PlayState(T data)
		{
			state.onStateResponseHandler -= _OnStateResponse;
			state.onStateResponseHandler += _OnStateResponse;
			state.OnEnter(data);
		}

		private void _OnStateResponse(ISMStateIdentity<ControlType> identity, ControlResult result)
		{
			if (result.Result != ControlResult.ControlResultType.SUCCESS && result.Result != ControlResult.ControlResultType.FAILED) {
				return;
			}
			state.onStateResponseHandler -= _OnStateResponse;
			state.OnExit();
			GameEventsManager.MatchEventFinish(playerState, result.Result == ControlResult.ControlResultType.SUCCESS, result);
		}
	}
}
