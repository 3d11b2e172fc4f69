// Stand-in for PathologicalGames' PoolManager: Pools[name] is the scene's SpawnPool of that name;
// Spawn reuses a despawned instance of a listed prefab (a Resources path) or instantiates it,
// activates it under the pool and returns its Transform; Despawn deactivates it.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }

    public class SpawnPoolsDict
    {
        public SpawnPool this[string key]
        {
            get
            {
                var pool = Engine.FindAll<SpawnPool>().FirstOrDefault(p => p.poolName == key || p.poolName == "" && p.name == key);
                if (pool == null) throw new KeyNotFoundException("No SpawnPool named " + key);
                return pool;
            }
        }
    }

    public class SpawnPool : MonoBehaviour
    {
        public string poolName = "";

        /// <summary>The Resources paths of the prefabs this pool spawns.</summary>
        public string[] prefabs = new string[0];

        private readonly List<Transform> spawned = new List<Transform>();
        private readonly List<Transform> despawned = new List<Transform>();

        public Transform Spawn(string prefabName)
        {
            var reuse = despawned.FirstOrDefault(t => t != null && t.name == prefabName);
            if (reuse != null)
            {
                despawned.Remove(reuse);
                spawned.Add(reuse);
                reuse.gameObject.SetActive(true);
                return reuse;
            }
            var path = prefabs.FirstOrDefault(p => p == prefabName || p.EndsWith("/" + prefabName));
            if (path == null) throw new KeyNotFoundException("SpawnPool " + poolName + " has no prefab " + prefabName);
            var go = (GameObject)Instantiate(Resources.Load(path), transform);
            go.name = prefabName;
            go.SetActive(true);
            spawned.Add(go.transform);
            return go.transform;
        }

        public void Despawn(Transform instance)
        {
            if (!spawned.Remove(instance)) return;
            despawned.Add(instance);
            instance.gameObject.SetActive(false);
        }
    }
}
