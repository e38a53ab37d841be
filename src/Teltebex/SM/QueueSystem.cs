using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Teltebex.SM {
	/// <summary>
	/// Runs queued states in order. With no listener, each state's response starts the next queued
	/// state; with a listener set, the listener decides what comes next.
	/// </summary>
	public class QueueSystem<T, U> where T : struct where U : new()
	{
		// FSM state object.
		private ISMState<T, U> currentState;
		// FSM state object ID, for internal use only.
		private T currentStateID;
		
		// call back functionality.
		private StateResponseDelegate<ISMStateIdentity<T>,U> ResponseCallback;
		
		// for broadcasting state changes to player UI and other systems.
		public static event SMDelegate<T> onStateChange;

		private Queue<ISMState<T,U>> queueStates = new Queue<ISMState<T, U>>();
		
		// null creator
		public QueueSystem()
		{
		}
		
		// constructor that has the callback local.
		public QueueSystem(StateResponseDelegate<ISMStateIdentity<T>, U> callback)
		{
			// the callback.
			ResponseCallback = callback;
		}
		
		
		// return the current state.
		public ISMState<T, U> CurrentState
		{
			get {return currentState;}
		}
		
		
		// return the current state id.
		public T ID
		{
			get {return currentStateID;}
		}
		
		
		// sets the response delegate
		public void SetListener(StateResponseDelegate<ISMStateIdentity<T>, U> callback)
		{
			ResponseCallback = callback;
		}

		public void EnqueueState(ISMState<T, U> state)
        {
            if (state == null)
            {
                Debug.LogError("FSM ERROR: Null reference is not allowed");
                return;
            }

            queueStates.Enqueue(state);
        }

		public ISMState<T, U> DequeueState()
        {
			// Throws InvalidOperationException when the queue is empty.
			var state = this.queueStates.Dequeue();
			return state;
        }

        public bool PerformNextState(object customData = null)
		{
			if (queueStates.Count > 0)
			{
				// Unsubscribing stops a finished state's later responses from advancing this
				// queue.
				if (currentState != null)
				{
					currentState.OnExit();
					currentState.onStateResponseHandler -= onStateResponse;
				}

				var state = queueStates.Dequeue();


				if (state == null)
                {
					Debug.LogError("FSM ERROR: Null reference is not allowed");
					return false;
                }

				// set the state, id and set other callback.
				currentState = state;
				currentStateID = currentState.ID;
				// Subscribe before OnEnter, because a state may respond inside OnEnter, and a
				// response raised before this point would be lost.
				currentState.onStateResponseHandler += onStateResponse;
				currentState.OnEnter(customData);
				// If the state responded inside OnEnter, the nested transition has already run and
				// broadcast its state, so it is not broadcast again.
				if (currentState == state)
					broadcastCurrentStateFromEvent();

				return true;
			}

			// The current state stays entered; it is not exited when the queue runs out.
			return false;
		}
		
		// state complete, go to the proper state.
		private void onStateResponse(ISMStateIdentity<T> identity, U data)
		{
			// A listener replaces auto-advance and must start the next state itself to keep the
			// chain going.
			if (ResponseCallback != null)
			{
				ResponseCallback(identity, data);
			}
			else
			{
				PerformNextState();
			}
		}
		
		
		// broadcast currentState if implemented by any interfacing functionality.
		private void broadcastCurrentStateFromEvent()
		{
			// if we have non-null, broadcast to everything that 
			// the current state has changed.
			if (onStateChange != null)
				onStateChange(currentState.ID);
		}
	}
}
