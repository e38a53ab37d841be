using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// Shows one toast at a time. The title and text queues stay in step, and the head entry stays
/// queued until it has been shown and has slid out.
/// </summary>
public class NotificationToastController : MonoBehaviour 
{
	private const float SHOW_TIME = 1f;

	[SerializeField]
	private NotificationToastView notificationToastView;

	private Queue<string> toastTitleQueue;
	private Queue<string> toastTextQueue;
	private Tweener notificationTweener;
	private bool isClose;

	#region Unity Methods

	public void Initialize()
	{
		toastTitleQueue = new Queue<string>();
		toastTextQueue = new Queue<string>();
	}

	#endregion

	#region Listeners

	public void OnMissionSuccessEvent (SSBall.MissionSlot missionSlot, SSBall.MissionModel mission)
	{
		OnShowToast ("Objective Completed", mission.Data.mission);
	}

	public void OnShowToast (string toastTitle, string toastText) 
	{
		toastTitleQueue.Enqueue (toastTitle);
		toastTextQueue.Enqueue (toastText);
		// A count of 1 means nothing was queued, so no toast is animating; otherwise ToastOut
		// starts the next one.
		if (toastTextQueue.Count == 1) 
		{
			StartCoroutine (ToastIn ());
		}
	}

	#endregion

	public void CloseNotification () 
	{
		isClose = true;
	}

	public IEnumerator ShowToast ()
	{
		notificationToastView.SetActive (true);
		isClose = false;

		// Holds the toast for SHOW_TIME seconds of frame time, or less if CloseNotification is
		// called.
		for( float i = 0 ; i < SHOW_TIME; i += Time.deltaTime)
		{
			if (isClose) break;
			yield return null;
		}

		StartCoroutine(ToastOut());
	}

	private IEnumerator ToastOut ()
	{
		yield return 0;

		// Finishes any running move at once so two tweens never drive the transform together.
		if (notificationTweener != null && notificationTweener.IsPlaying ()) {
			notificationTweener.Complete (false);
		}

		// Slides back to the local origin over 0.25 s.
		notificationTweener = notificationToastView.GetTransform ().DOLocalMove (new Vector3 (0, 0, 0), 0.25f);
		notificationTweener.SetEase (Ease.InQuad);
		notificationTweener.Play ();

		while (!notificationTweener.IsComplete ()) 
		{
			yield return null;
		}

		// Dequeued only once the toast has slid out, so OnShowToast's count check treats this
		// toast as still in progress until then.
		toastTextQueue.Dequeue ();
		toastTitleQueue.Dequeue ();

		if (toastTextQueue.Count > 0) 
		{
			StartCoroutine (ToastIn ());
		}
	}

	private IEnumerator ToastIn ()
	{
		notificationToastView.SetToast (toastTitleQueue.Peek (), toastTextQueue.Peek ());
		// Shown before the slide-in, so the toast is seen moving into place.
		notificationToastView.SetActive (true);

		yield return 0;

		if (notificationTweener != null && notificationTweener.IsPlaying ()) 
		{
			notificationTweener.Complete (false);
		}

		// Slides 150 units down into view over 0.25 s.
		notificationTweener = notificationToastView.GetTransform ().DOLocalMove (new Vector3 (0, -150, 0), 0.25f);
		notificationTweener.SetEase (Ease.OutQuad);
		notificationTweener.Play ();

		while (!notificationTweener.IsComplete ()) 
		{
			yield return null;
		}

		StartCoroutine (ShowToast ());
	}
}
