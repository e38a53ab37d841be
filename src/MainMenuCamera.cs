using UnityEngine;

/// <summary>
/// Moves the main menu's camera to the pivot asked for: the whole body or a close-up of the part
/// being dressed.
/// </summary>
public class MainMenuCamera : MonoBehaviour
{
	[SerializeField]
	private Transform _cameraTransform;
	[SerializeField]
	private Transform[] _pivots = new Transform[0];

	void OnEnable()
	{
		GameEventsManager.OnChangeCameraPivot += _OnChangeCameraPivot;
	}

	void OnDisable()
	{
		GameEventsManager.OnChangeCameraPivot -= _OnChangeCameraPivot;
	}

	private void _OnChangeCameraPivot(MainMenuCameraPivot pivot)
	{
		_cameraTransform.SetParent(_pivots[(int)pivot], false);
		_cameraTransform.localPosition = Vector3.zero;
	}
}
