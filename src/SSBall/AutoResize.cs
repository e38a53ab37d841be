using System;
using UnityEngine;

namespace SSBall
{
	/// <summary>
	/// Scales its object from one size to another over a duration, after a delay, and calls back
	/// when the size is reached.
	/// </summary>
	public class AutoResize : MonoBehaviour
	{
		private float _duration;
		private float _delay;
		private Vector3 _from;
		private Vector3 _to;
		private float _elapsed;
		private Action _onComplete;
		private bool _isResizing;

		public void ChangeData(float duration, Vector3 scaleFrom, Vector3 scaleTo, float delay)
		{
			_duration = duration;
			_from = scaleFrom;
			_to = scaleTo;
			_delay = delay;
			transform.localScale = scaleFrom;
		}

		public void Resize(Action onComplete)
		{
			_onComplete = onComplete;
			_elapsed = 0f;
			transform.localScale = _from;
			_isResizing = true;
		}

		public void Stop()
		{
			_isResizing = false;
		}

		void Update()
		{
			if (!_isResizing) {
				return;
			}
			_elapsed += Time.deltaTime;
			float t = _duration > 0f ? Mathf.Clamp01((_elapsed - _delay) / _duration) : 1f;
			transform.localScale = Vector3.LerpUnclamped(_from, _to, t);
			if (t >= 1f) {
				_isResizing = false;
				if (_onComplete != null) {
					_onComplete();
				}
			}
		}
	}
}
