/*
 * Wraps the toast object: caches its GameObject and Transform, fills the title and text labels,
 * and hands the Transform to the toast controller for slide tweens.
 */
using UnityEngine;

public class NotificationToastView : MonoBehaviour 
{
	[SerializeField]
	private UILabel _labelTitle;
	[SerializeField]
	private UILabel _labelText;

	private GameObject toastGameObject;
	private Transform toastTransform;

	void Awake ()
	{
		toastGameObject = gameObject;
		toastTransform = transform;

		// Starts hidden until the controller activates it for the slide-in.
		SetActive (false);
	}

	public void SetActive (bool isActive)
	{
		toastGameObject.SetActive(isActive);
	}

	public void SetToast (string title, string text) {
		_labelTitle.text = title;
		_labelText.text = text;
	}

	public Transform GetTransform ()
	{
		return toastTransform;
	}
}
