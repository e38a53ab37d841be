using System.Collections.Generic;
using UnityEngine;

namespace Teltebex.SM
{
	/// <summary>
	/// Runs the states added to it, one at a time, by ID or by reference. Each state's response goes
	/// to the listener, which decides what comes next.
	/// </summary>
	public class SMSystem<T, U> where T : struct where U : new()
	{
		private readonly List<ISMState<T, U>> states = new List<ISMState<T, U>>();
		private StateResponseDelegate<ISMStateIdentity<T>, U> responseCallback;
		private ISMState<T, U> currentState;

		public void SetListener(StateResponseDelegate<ISMStateIdentity<T>, U> callback)
		{
			responseCallback = callback;
		}

		public void AddState(ISMState<T, U> state)
		{
			states.Add(state);
		}

		/// <summary>
		/// Enters the first added state with that ID; with none, the current state stays.
		/// </summary>
		public bool PerformState(T stateId)
		{
			ISMState<T, U> state = states.Find(s => EqualityComparer<T>.Default.Equals(s.ID, stateId));
			if (state == null) {
				Debug.Log("SM: no state " + stateId);
				return false;
			}
			return PerformState(state);
		}

		public bool PerformState(ISMState<T, U> state)
		{
			if (currentState != null) {
				currentState.onStateResponseHandler -= onStateResponse;
				currentState.OnExit();
			}
			currentState = state;
			currentState.onStateResponseHandler += onStateResponse;
			currentState.OnEnter(null);
			return true;
		}

		private void onStateResponse(ISMStateIdentity<T> identity, U data)
		{
			if (responseCallback != null) {
				responseCallback(identity, data);
			}
		}
	}
}
