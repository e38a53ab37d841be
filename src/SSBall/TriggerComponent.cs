/*
 * Stores an ID and a callback through Init. sendCallbackEvent hands this component to the callback
 * when one is set. The mouse handlers and the outcome methods have empty bodies.
 */
using UnityEngine;

namespace SSBall
{
	public class TriggerComponent : MonoBehaviour
	{
		public int ID { get; private set; }

		ControlDelegate<TriggerComponent> onControl;

		public void Init(int id, ControlDelegate<TriggerComponent> callback)
		{
			ID = id;
			onControl = callback;
		}

		public void Correct()
		{
		}

		public void Incorrect()
		{
		}

		#region Private Methods

		void OnMouseDown()
		{
		}

		void OnMouseUp()
		{
		}

		void sendCallbackEvent()
		{
			if (onControl != null)
			{
				onControl.Invoke(this);
			}
		}
		#endregion
	}
}
