using System;
using DG.Tweening;
using UnityEngine;

namespace zentemex.extensions
{
	public static class TweenExtensions
	{
		/// <summary>
		/// Moves the widget's object to the local position over the duration, calling back when it
		/// ends.
		/// </summary>
		public static Tweener DOCustomLocalMove(this Component target, Vector3 endValue, float duration, Action onComplete)
		{
			return DOCustomLocalMove(target, endValue, duration, null, onComplete);
		}

		/// <summary>
		/// Moves the widget's object to the local position over the duration, calling back when it
		/// starts and when it ends.
		/// </summary>
		public static Tweener DOCustomLocalMove(this Component target, Vector3 endValue, float duration, Action onStart, Action onComplete)
		{
			Tweener tweener = target.transform.DOLocalMove(endValue, duration);
			tweener.OnStart(() => { if (onStart != null) onStart(); });
			tweener.OnComplete(() => { if (onComplete != null) onComplete(); });
			return tweener;
		}
	}
}
