/*
 * Singleton that starts and stops the current state control and rebroadcasts its responses.
 * PlayState records the player state, adds onStateResponseHandler and any given callback to
 * CurrentStateControl's response event, then enters that control with the data. Each response then
 * goes out through the static onStateEvent, paired with CurrentPlayerState. PlayState does not
 * assign CurrentStateControl, so it must already be set.
 */
using Teltebex.SM;
using UnityEngine;

namespace SSBall
{
	public class StateManager : MonoBehaviour
	{

		#region Private Properties

		static StateManager _instance;

		[SerializeField]
		BaseStateControl strengthState;
		[SerializeField]
		BaseStateControl speedState;
		[SerializeField]
		BaseStateControl skillState;

		public PlayerStateControl CurrentPlayerState;
		public BaseStateControl CurrentStateControl;

        protected ObjectPool strengthStatePool;
        protected ObjectPool speedStatePool;
        protected ObjectPool skillStatePool;
        #endregion

        #region Public Properties

        public static StateManager Instance
		{
			get
			{
				return _instance;
			}
		}

		#endregion

		#region Events

		public static event StateDelegate onStateEvent;

		#endregion

		#region Unity CallBack Methods

		void Awake()
		{
			_instance = this;
            strengthStatePool = ObjectPool.GetPool(_instance.strengthState);
            speedStatePool = ObjectPool.GetPool(_instance.speedState);
            skillStatePool = ObjectPool.GetPool(_instance.skillState);
        }

        #endregion

        #region Public Methods

        public static BaseStateControl PlayState<T>(PlayerStateControl playerState, T data, StateResponseDelegate<ISMStateIdentity<ControlType>, ControlResult> callback = null)
		{

			_instance.CurrentPlayerState = playerState;

			_instance.CurrentStateControl.onStateResponseHandler += onStateResponseHandler;

			if (callback != null)
			{
				_instance.CurrentStateControl.onStateResponseHandler += callback;
			}

			_instance.CurrentStateControl.OnEnter(data);
			return _instance.CurrentStateControl;
		}

		public static void StopState()
		{
			// Exits whatever CurrentStateControl holds; the stored player state and event handlers
			// are left as they are.
			_instance.CurrentStateControl.OnExit();
		}

		#endregion

		#region Private Methods

		static void onStateResponseHandler(ISMStateIdentity<ControlType> identity, ControlResult data)
		{
			if (onStateEvent != null)
			{
				// The identity argument is dropped; listeners get the player state stored by the
				// latest PlayState call.
				onStateEvent.Invoke(_instance.CurrentPlayerState, data);
			}
		}
		#endregion
	}
}
