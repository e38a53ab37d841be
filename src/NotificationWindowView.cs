/*
 * Shows the blocker and the dialog together with the message text and hides both together; it also
 * exposes the parent under which the choice entries are created.
 */
using UnityEngine;

public class NotificationWindowView : MonoBehaviour 
{
	[SerializeField]
	private GameObject blocker;
	[SerializeField]
	private GameObject dialog;
	[SerializeField]
	private UnityEngine.UI.Text dialogText;
	[SerializeField]
	private Transform notificationParent;

	#region Multiple Choice

	public void _ShowMultipleChoice(string message)
	{
		// The blocker is enabled along with the dialog and turned off with it in
		// _HideMultipleChoice.
		blocker.SetActive(true);
		dialog.SetActive(true);
		dialogText.text = message;
	}
	
	public void _HideMultipleChoice()
	{
		blocker.SetActive(false);
		dialog.SetActive(false);
	}

	#endregion

	public Transform GetNotificationParent ()
	{
		return notificationParent;
	}
}
