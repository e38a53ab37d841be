using PathologicalGames;
using UnityEngine;

namespace zentemex.ui.ngui
{
	public static class NGUIUtils
	{
		/// <summary>
		/// An instance of the prefab from the pool, as a child of the parent.
		/// </summary>
		public static GameObject AddChildFromPool(GameObject parent, GameObject prefab, SpawnPool pool)
		{
			return pool.Spawn(prefab.transform, parent.transform).gameObject;
		}
	}
}
