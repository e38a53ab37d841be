/*
 * Turns mouse presses on this object's collider into tap events. OnMouseDown and OnMouseUp update
 * the timing fields and pass this instance, as an ITapResult, to the callback given to SetListener
 * with the ID. The instance itself is sent, so a listener that keeps it sees later values.
 */
using System;
using UnityEngine;

namespace SSBall
{
	public class TapComponent : MonoBehaviour, ITapResult
	{
		#region Instance Properties.

		public int ID { get; private set; }

		ControlDelegate<ITapResult> onControl;

		[SerializeField]
		TapType _tapType;
		public TapType GetTapType
		{
			get { return _tapType; }
		}

		[SerializeField]
		DateTime _lastClick;
		public DateTime GetLastClick
		{
			get { return _lastClick; }
		}

		[SerializeField]
		double _timeClick;
		public double GetTimeClick
		{
			get { return _timeClick; }
		}

		[SerializeField]
		double _holdTime;
		public double GetHoldTime
		{
			get { return _holdTime; }
		}
		#endregion

		#region System Methods

		public override string ToString()
		{
			string result = string.Format("<color=green>IRapidTapResult :" +
				"\nTap Type \'{0}\'" +
				"\nLast Click \'{1}\' " +
				"\nTime Click \'{2}\'" +
				"\nHold Time \'{3}\'</color>", GetTapType, GetLastClick, GetTimeClick, GetHoldTime);
			return result;
		}

		#endregion

		#region Instance Methods

		public void SetListener(int id, ControlDelegate<ITapResult> callback)
		{
			ID = id;
			onControl = callback;
		}

		#endregion

		#region Private Methods

		public void OnMouseDown()
		{
			setTapClick();
			sendCallbackEvent();
		}

		void OnMouseUp()
		{
			setTapRelease();
			sendCallbackEvent();
		}

		void setTapClick()
		{
			_tapType = TapType.TAP;
			// Seconds since the previous press; before any press _lastClick holds DateTime's
			// default, so the first value is very large.
			_timeClick = (DateTime.Now - _lastClick).TotalSeconds;
			_lastClick = DateTime.Now;
		}

		void setTapRelease()
		{
			_tapType = TapType.RELEASE;
			// A press at 12.0 s and a release at 12.4 s give 0.4 s held.
			_holdTime = (DateTime.Now - _lastClick).TotalSeconds;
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
