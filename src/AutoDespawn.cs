/*
 * Returns this object to the spawn pool Time seconds after every enable, so a reused pooled object
 * schedules its own despawn each time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static PrefabsPoolControl;

public class AutoDespawn : MonoBehaviour
{
    public float Time;

    private void OnEnable()
    {
        StartCoroutine(Despawn());
    }

    IEnumerator Despawn()
    {
        yield return new WaitForSeconds(Time);
        SpawnPool.Despawn(transform);
    }

}
