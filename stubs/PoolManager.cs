// Stand-in for PoolManager (PathologicalGames): named spawn pools that instantiate prefabs,
// deactivate instances on despawn (never destroying them) and hand free ones back on spawn.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();

        static PoolManager()
        {
            Engine.Resetting += Pools.Clear;
        }
    }

    public class SpawnPoolsDict
    {
        private readonly Dictionary<string, SpawnPool> _pools = new Dictionary<string, SpawnPool>();

        public SpawnPool this[string poolName]
        {
            get
            {
                SpawnPool pool;
                if (_pools.TryGetValue(poolName, out pool) && pool != null) return pool;
                Debug.Log("[pool] no pool named " + poolName);
                return null;
            }
        }

        internal void Add(string poolName, SpawnPool pool) => _pools[poolName] = pool;

        internal void Clear() => _pools.Clear();
    }

    public class SpawnPool : MonoBehaviour
    {
        public string poolName = "";

        private class Instance
        {
            public GameObject Prefab;
            public Transform Item;
            public bool Free;
        }

        // In creation order, so the first free instance of a prefab is the oldest one.
        private readonly List<Instance> _instances = new List<Instance>();
        private readonly Dictionary<GameObject, int> _made = new Dictionary<GameObject, int>();

        private void Awake()
        {
            PoolManager.Pools.Add(string.IsNullOrEmpty(poolName) ? gameObject.name : poolName, this);
        }

        /// <summary>At that world position and rotation, under the pool.</summary>
        public Transform Spawn(GameObject prefab, Vector3 pos, Quaternion rot)
        {
            var item = Take(prefab, transform);
            if (item == null) return null;
            item.position = pos;
            item.rotation = rot;
            return Wake(item);
        }

        /// <summary>Under that parent, keeping the prefab's local placement.</summary>
        public Transform Spawn(GameObject prefab, Transform parent) => Wake(Take(prefab, parent));

        /// <summary>Under the pool, keeping the prefab's local placement.</summary>
        public Transform Spawn(GameObject prefab) => Wake(Take(prefab, transform));

        /// <summary>Deactivates the instance (its OnDisable runs) and moves it back under the pool,
        /// where it keeps its world position.</summary>
        public void Despawn(Transform instance)
        {
            var entry = _instances.Find(e => ReferenceEquals(e.Item, instance));
            if (entry == null)
            {
                Debug.Log("[pool] " + name + ": " + (instance == null ? "null" : instance.name) + " is not from this pool");
                return;
            }
            if (entry.Free || instance == null) return;
            entry.Free = true;
            instance.gameObject.SetActive(false);
            instance.SetParent(transform, true);
        }

        public void DespawnAll()
        {
            foreach (var e in _instances.ToArray())
            {
                if (!e.Free) Despawn(e.Item);
            }
        }

        // A free instance of the prefab, else a new one named prefab name + "(Clone)" + a counter
        // (so names sort in spawn order); parented and set to the prefab's local placement.
        private Transform Take(GameObject prefab, Transform parent)
        {
            if (prefab == null)
            {
                Debug.Log("[pool] " + name + ": spawn of a missing prefab");
                return null;
            }
            _instances.RemoveAll(e => e.Item == null);
            var entry = _instances.Find(e => e.Free && ReferenceEquals(e.Prefab, prefab));
            if (entry == null)
            {
                int made;
                _made.TryGetValue(prefab, out made);
                _made[prefab] = ++made;
                var clone = Object.Instantiate(prefab);
                clone.name = prefab.name + "(Clone)" + made.ToString("000");
                entry = new Instance { Prefab = prefab, Item = clone.transform };
                _instances.Add(entry);
            }
            entry.Free = false;
            var item = entry.Item;
            item.SetParent(parent, false);
            item.localPosition = prefab.transform.localPosition;
            item.localRotation = prefab.transform.localRotation;
            item.localScale = prefab.transform.localScale;
            return item;
        }

        private static Transform Wake(Transform item)
        {
            if (item != null) item.gameObject.SetActive(true);
            return item;
        }
    }
}
