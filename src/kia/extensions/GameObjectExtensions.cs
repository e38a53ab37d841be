using System.Collections.Generic;
using UnityEngine;

namespace kia.extensions
{
	public static class GameObjectExtensions
	{
		/// <summary>
		/// The components of the object's children and their children, without the object's own.
		/// </summary>
		public static T[] GetComponentsInChildrenOnly<T>(this GameObject gameObject, bool includeInactive = true)
		{
			List<T> found = new List<T>();
			foreach (Transform child in gameObject.transform) {
				found.AddRange(child.GetComponentsInChildren<T>(includeInactive));
			}
			return found.ToArray();
		}
	}
}
