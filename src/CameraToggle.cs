/*
 * While a Training instance is enabled, the main and profile cameras are switched off, and they
 * come back on when it is disabled; MainMenu instances leave both cameras alone.
 */
using UnityEngine;

public sealed class CameraToggle : MonoBehaviour {
	public CameraLocation camLocation;

	/// <summary>
	/// Static, so the cameras found by the first instance are shared by all, and the name lookup
	/// runs only while a field is still null.
	/// </summary>
	private static Camera MainCamera;
	private static Camera ProfileCamera;

	private void Awake () {
		if (MainCamera == null) {
			MainCamera = Camera.main;
		}
		if (ProfileCamera == null) {
			ProfileCamera = GameObject.Find("ProfileCamera").GetComponent<Camera>();
		}
	}
	
	private void OnEnable () {
		if (camLocation == CameraLocation.Training) {
			MainCamera.enabled = false;
			ProfileCamera.enabled = false;
		}
	}

	private void OnDisable () {
		if (camLocation == CameraLocation.Training) {
			MainCamera.enabled = true;
			ProfileCamera.enabled = true;
		}
	}

	public enum CameraLocation {
		MainMenu,
		Training
	}
}
