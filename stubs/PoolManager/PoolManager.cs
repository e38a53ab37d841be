// Stand-in for Pool Manager (PathologicalGames): spawn pools (objects of the scene, or made by name)
// that keep the instances of their prefabs; a spawned instance is reused once despawned.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public class PrefabPool
    {
        public Transform prefab;
        public int preloadAmount;
        public bool preloadTime;
        public bool cullDespawned;
        public bool limitInstances;
        internal readonly List<Transform> spawned = new List<Transform>();
        internal readonly List<Transform> despawned = new List<Transform>();

        public PrefabPool(Transform prefab) { this.prefab = prefab; }
    }

    public class SpawnPool : MonoBehaviour
    {
        private readonly List<PrefabPool> prefabPools = new List<PrefabPool>();

        public PrefabPool GetPrefabPool(Transform prefab) { return prefabPools.Find(p => p.prefab == prefab); }

        /// <summary>
        /// Only records the pool: Pool Manager also preloads preloadAmount instances here and later
        /// honours the culling and limit settings, none of which this stub does.
        /// </summary>
        public void CreatePrefabPool(PrefabPool prefabPool) { prefabPools.Add(prefabPool); }

        /// <summary>An instance of the prefab under the parent: a despawned one again, or a new one.</summary>
        public Transform Spawn(Transform prefab, Transform parent)
        {
            PrefabPool pool = GetPrefabPool(prefab);
            if (pool == null) CreatePrefabPool(pool = new PrefabPool(prefab));
            Transform instance;
            if (pool.despawned.Count > 0)
            {
                instance = pool.despawned[0];
                pool.despawned.RemoveAt(0);
                instance.SetParent(parent, false);
                instance.gameObject.SetActive(true);
            }
            else
            {
                instance = Object.Instantiate(prefab.gameObject, parent).transform;
                instance.gameObject.SetActive(true);
            }
            pool.spawned.Add(instance);
            return instance;
        }

        public void DespawnAll()
        {
            foreach (PrefabPool pool in prefabPools)
            {
                foreach (Transform t in pool.spawned) if (t) { t.gameObject.SetActive(false); pool.despawned.Add(t); }
                pool.spawned.Clear();
            }
        }
    }

    public class SpawnPoolsDict
    {
        private readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

        public SpawnPool this[string name] { get { return pools[name]; } }

        public SpawnPool Create(string name) { return pools[name] = new GameObject(name).AddComponent<SpawnPool>(); }
    }

    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }
}
