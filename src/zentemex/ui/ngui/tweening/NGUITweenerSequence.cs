using System;
using UnityEngine;

namespace zentemex.ui.ngui.tweening
{
	/// <summary>
	/// Plays a set of NGUI tweens together, forwards or backwards, and calls back when the longest
	/// has ended. With no tweens it ends at once.
	/// </summary>
	public class NGUITweenerSequence : MonoBehaviour
	{
		public UITweener[] tweeners = new UITweener[0];

		private Action _onComplete;
		private float _remaining;

		public void PlayForward()
		{
			Play(true);
		}

		public void PlayForward(Action onComplete)
		{
			_onComplete = onComplete;
			Play(true);
		}

		public void PlayBackwards(Action onComplete)
		{
			_onComplete = onComplete;
			Play(false);
		}

		private void Play(bool forward)
		{
			_remaining = 0f;
			foreach (UITweener tweener in tweeners) {
				tweener.Play(forward);
				_remaining = Mathf.Max(_remaining, tweener.delay + tweener.duration);
			}
			if (_remaining <= 0f) {
				Complete();
			}
		}

		void Update()
		{
			if (_remaining <= 0f) {
				return;
			}
			_remaining -= Time.deltaTime;
			if (_remaining <= 0f) {
				Complete();
			}
		}

		private void Complete()
		{
			Action onComplete = _onComplete;
			_onComplete = null;
			if (onComplete != null) {
				onComplete();
			}
		}
	}
}
