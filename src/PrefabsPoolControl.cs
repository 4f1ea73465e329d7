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
        SpawnPool = PoolManager.Pools["Prefaps"];
    }
}
