using UnityEngine;

namespace zentemex.utils
{
	public static class GeneralUtils
	{
		/// <summary>
		/// Turns the colliders of the object and its children on or off, so they take taps or not.
		/// </summary>
		public static void EnableColliders(GameObject gameObject, bool isEnabled)
		{
			foreach (Collider collider in gameObject.GetComponentsInChildren<Collider>(true)) {
				collider.enabled = isEnabled;
			}
		}
	}
}
