/*
 * A clickable choice row: it shows a NotificationData's text, and a click is relayed to that
 * data's OnChosen, which raises the data's own event. Rebinding to new data first unsubscribes the
 * previous data, so a reused row notifies only its current data.
 */
using UnityEngine;
using Valvonia.Notification;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class NotificationChoice : MonoBehaviour, IPointerClickHandler
{
	public Text choiceText;

	private NotificationData notificationData;

	public delegate void OnChosenHandler();
	public event OnChosenHandler OnChosenEvent;

	public void SetNotificationData(NotificationData notificationData)
	{
		if (this.notificationData != null)
		{
			OnChosenEvent -= this.notificationData.OnChosen;
		}

		choiceText.text = notificationData.choiceText;
		// Binding the same data twice in a row unsubscribes and then resubscribes it, which leaves
		// exactly one subscription.
		OnChosenEvent += notificationData.OnChosen;
		this.notificationData = notificationData;
	}

	public void OnChosen()
	{
		if (OnChosenEvent != null)
		{
			OnChosenEvent();
		}
	}

	public void OnPointerClick(PointerEventData data)
	{
		OnChosen();
	}

	public void SetActive(bool isActive)
	{
		gameObject.SetActive(isActive);
	}
}

namespace Valvonia.Notification
{
	public class NotificationData
	{
		public string choiceText;

		public NotificationData(string choiceText)
		{
			this.choiceText = choiceText;
		}

		public event NotificationChoice.OnChosenHandler OnChosenEvent;

		public void OnChosen()
		{
			if (OnChosenEvent != null)
			{
				OnChosenEvent();
			}
		}
	}
}
