using Teltebex.SM;
using UnityEngine;

namespace SSBall
{
	/// <summary>
	/// A mini-game state: entered with its data, it answers through onStateResponseHandler with a
	/// ControlResult for each step. isExit is set when it is left.
	/// </summary>
	public abstract class BaseStateControl : MonoBehaviour, ISMState<ControlType, ControlResult>
	{
		public event StateResponseDelegate<ISMStateIdentity<ControlType>, ControlResult> onStateResponseHandler;

		protected bool isExit;

		public abstract ControlType ID { get; }

		public virtual ControlType NextStateID
		{
			get { return ControlType.NULL; }
		}

		public abstract void OnEnter(object customData);

		public virtual void OnExit()
		{
			isExit = true;
		}

		protected void SendCallbackEvent(ControlResult result)
		{
			if (onStateResponseHandler != null) {
				onStateResponseHandler(this, result);
			}
		}
	}
}
