/*
 * Fills the multiple-choice window with one NotificationChoice for each data entry, reusing
 * instances from earlier calls, then shows the window through the view.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Valvonia.Notification
{
	public class NotificationWindowController : MonoBehaviour 
	{
		#region Unity Methods

		[SerializeField]
		private GameObject notificationChoicePrefab;
		[SerializeField]
		private NotificationWindowView notificationWindowView;

		private List<NotificationChoice> notificationChoice;

		/// <summary>
		/// Must run before the first _ShowMultipleChoice, because the choice list is created only
		/// here.
		/// </summary>
		public void Initialize()
		{
			notificationChoice = new List<NotificationChoice>();
		}

		#endregion

		#region Multiple Choice

		public void _ShowMultipleChoice(string message, NotificationData[] notificationData)
		{
			// The pool only grows. With 5 entries from an earlier call and 3 now, nothing is
			// created, the first 3 get data, and the last 2 are hidden.
			while(notificationChoice.Count < notificationData.Length)
			{
				GameObject choice = Instantiate(notificationChoicePrefab, notificationWindowView.GetNotificationParent());
				
				NotificationChoice newChoice = choice.GetComponent<NotificationChoice>();
				notificationChoice.Add(newChoice);
			}
			
			for(int i = 0; i < notificationChoice.Count; i++)
			{
				if( i < notificationData.Length)
				{
					notificationChoice[i].SetActive(true);
					notificationChoice[i].SetNotificationData(notificationData[i]);
				}
				else
				{
					notificationChoice[i].SetActive(false);
				}
			}
			
			notificationWindowView._ShowMultipleChoice(message);
		}

		public void _HideMultipleChoice()
		{
			notificationWindowView._HideMultipleChoice();
		}

		#endregion
	}

}
