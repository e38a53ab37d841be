/*
 * Turns screen touches into tap events. For each touch that begins or ends this frame, it updates
 * its own timing fields and sends itself, as an ITapResult, to the listener. The same instance is
 * passed every time, so a listener that keeps it reads the latest values, not a snapshot.
 */
using System;
using UnityEngine;

namespace SSBall
{
	public class ControlTapComponent : BaseControlComponent<ITapResult>, ITapResult
	{
		#region Instance Properties.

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

		void Update()
		{
			for (int i = 0; i < Input.touchCount; i++)
			{
				if (Input.touches[i].phase == TouchPhase.Began)
				{
					setTapClick();
					SendCallbackEvent(this);
				}
				else if (Input.touches[i].phase == TouchPhase.Ended)
				{
					setTapRelease();
					SendCallbackEvent(this);
				}
			}
		}

		void setTapClick()
		{
			_tapType = TapType.TAP;
			// Seconds since the previous touch began; before any touch _lastClick holds DateTime's
			// default, so the first value is very large.
			_timeClick = (DateTime.Now - _lastClick).TotalSeconds;
			_lastClick = DateTime.Now;
		}

		void setTapRelease()
		{
			_tapType = TapType.RELEASE;
			// Seconds from the latest touch start to this release; a start at 10.0 s and an end at
			// 10.3 s gives 0.3.
			_holdTime = (DateTime.Now - _lastClick).TotalSeconds;
		}
		#endregion
	}
}
