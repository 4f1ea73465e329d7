using PathologicalGames;
using UnityEngine;

/// <summary>
/// Exposes the pool as a static value so spawners do not need a reference to this component.
/// </summary>
public class PrefabsPoolControl : MonoBehaviour
{
    public static SpawnPool SpawnPool;

    private void Awake()
    {
        // Must run before any spawn call; a pool with this name has to be registered with
        // PoolManager by then, or the lookup fails.
        SpawnPool = PoolManager.Pools[Config.Prefaps];
    }
}

/// <summary>
/// Lets a prefab spawn itself from the shared pool, as the gift button does with ItemDrop_01.
/// </summary>
public static class PrefabsPoolExtension
{
    public static Transform Spawn(this GameObject prefab)
    {
        return PrefabsPoolControl.SpawnPool.Spawn(prefab);
    }
}
