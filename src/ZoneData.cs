/*
 * Defines an editor-created zone asset: a list of entries, each with a knife count, a boss flag, a
 * monster prefab, TypeObs and IdKnifeActive.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
[CreateAssetMenu(fileName= "Zone" ,menuName = "GameData/ZoneData")]
public class ZoneInfor : ScriptableObject
{
    public List<DataInfor> DataInfors;
}

[Serializable]
public class DataInfor
{
    public int CountKnife;
    public bool IsBoss;
    public GameObject Monster;
    public int TypeObs;
    public int IdKnifeActive;
}
