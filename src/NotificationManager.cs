/*
 * Loads a "Notification Manager" prefab from Resources on first Instance access and keeps it
 * across scene loads. Static calls pass toasts and multiple-choice windows through static events
 * to the toast and window controllers. Mission successes are also sent to the toast controller.
 * Load must run before the first toast or choice window, because it creates the queues and lists
 * those controllers use.
 */
using UnityEngine;
using System;
using Valvonia.Notification;
using SSBall;

public class NotificationManager : MonoBehaviour
{
	private static NotificationManager instance;

	#region Unity Methods

	public static NotificationManager Instance
	{
		get 
		{
			if(instance == null)
			{
				// The prefab must carry a NotificationManager component, or the next line's
				// GetComponent returns null.
				GameObject loadedResource = Instantiate(Resources.Load("Notification Manager")) as GameObject;
				instance = loadedResource.GetComponent<NotificationManager>();
				instance.Initialize();
                instance.IsLoaded = true;
				DontDestroyOnLoad(loadedResource);
			}
			return instance;
		}
	}

	#endregion

	#region Events

	public delegate void OnShowToast(string toastTitle, string toastText);
	public static event OnShowToast OnShowToastEvent;

	public delegate void OnShowMultipleChoice(string message, NotificationData[] notificationData);
	public static event OnShowMultipleChoice OnShowMultipleChoiceEvent;

	public delegate void NoParameterHandler ();
	public static event NoParameterHandler OnHideMultipleChoiceEvent;

	#endregion

	/// <summary>
	/// Set to true only by the Instance getter, after the prefab is created.
	/// </summary>
	public bool IsLoaded {
		get;
		private set;
	}

	/// <summary>
	/// Creates the toast queues and the choice list; the Instance getter does not call this.
	/// </summary>
	public void Load ()
	{
		notificationToastController.Initialize ();
		notificationWindowController.Initialize ();
	}

	public static void ShowToast(string toastTitle, string toastText)
	{
		// With no handler subscribed, for example before the manager is enabled, the toast is
		// dropped.
		if(OnShowToastEvent != null)
		{
			OnShowToastEvent(toastTitle, toastText);
		}
	}

	public static void ShowMultipleChoice(string message, NotificationData[] notificationData)
	{
		if(OnShowMultipleChoiceEvent != null)
		{
			OnShowMultipleChoiceEvent(message, notificationData);
		}
	}

	public static void HideMultipleChoiceEvent()
	{
		if(OnHideMultipleChoiceEvent != null)
		{
			OnHideMultipleChoiceEvent();
		}
	}

	[SerializeField]
	private NotificationToastController notificationToastController;
	[SerializeField]
	private NotificationWindowController notificationWindowController;

	/// <summary>
	/// The events are static, so each enabled instance adds its own controllers' handlers;
	/// OnDisable removes the same four.
	/// </summary>
	public void OnEnable()
	{
		OnShowMultipleChoiceEvent += notificationWindowController._ShowMultipleChoice;
		OnHideMultipleChoiceEvent += notificationWindowController._HideMultipleChoice;

		OnShowToastEvent 					+= notificationToastController.OnShowToast;
		MissionManager.OnMissionSuccessEvent += notificationToastController.OnMissionSuccessEvent;
	}

	public void OnDisable()
	{
		OnShowMultipleChoiceEvent 			-= notificationWindowController._ShowMultipleChoice;
		OnHideMultipleChoiceEvent 			-= notificationWindowController._HideMultipleChoice;

		OnShowToastEvent 					-= notificationToastController.OnShowToast;
		MissionManager.OnMissionSuccessEvent -= notificationToastController.OnMissionSuccessEvent;
	}

	/// <summary>
	/// Only invokes the optional callback with true and returns this instance for chaining.
	/// </summary>
	public NotificationManager Initialize(Action<bool> isSuccess = null)
	{
		if(isSuccess != null) {
			isSuccess(true);
		}

		return this;
	}
}
