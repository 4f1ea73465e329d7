using UnityEngine;

/// <summary>
/// Holds the prefab list assigned in the inspector; every spawner reaches its prefabs through Ins.
/// </summary>
public class LoadRefPrefaps : MonoBehaviour
{
    public static LoadRefPrefaps Ins;

    public PrefabPools PrefabsPool;

    private void Awake()
    {
        Ins = this;
    }
}
