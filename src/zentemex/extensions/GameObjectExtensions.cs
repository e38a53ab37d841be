using UnityEngine;

namespace zentemex.extensions
{
	public static class GameObjectExtensions
	{
		/// <summary>
		/// The components of the object's children and their children, without the object's own.
		/// </summary>
		public static T[] GetComponentsInChildrenOnly<T>(this GameObject gameObject, bool includeInactive = true)
		{
			return kia.extensions.GameObjectExtensions.GetComponentsInChildrenOnly<T>(gameObject, includeInactive);
		}
	}
}
