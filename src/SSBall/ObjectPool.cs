using System.Collections.Generic;
using UnityEngine;

namespace SSBall
{
	/// <summary>
	/// Keeps the objects made from one prefab for reuse; there is one pool per prefab.
	/// </summary>
	public class ObjectPool
	{
		private static readonly Dictionary<Component, ObjectPool> _pools = new Dictionary<Component, ObjectPool>();

		private readonly Stack<PooledObject> _objects = new Stack<PooledObject>();

		public static ObjectPool GetPool(Component prefab)
		{
			ObjectPool pool;
			if (!_pools.TryGetValue(prefab, out pool)) {
				pool = new ObjectPool();
				_pools.Add(prefab, pool);
			}
			return pool;
		}

		/// <summary>
		/// Takes the object back: it is hidden until it is used again.
		/// </summary>
		public void AddObject(PooledObject pooledObject)
		{
			pooledObject.gameObject.SetActive(false);
			_objects.Push(pooledObject);
		}
	}
}
