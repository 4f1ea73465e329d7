/*
 * Defines an editor-created asset that lists default shop entries, each pairing a TypeEquip with a
 * number and a boss name.
 */
using System.Collections.Generic;
using UnityEngine;


[CreateAssetMenu(fileName = "Shop", menuName = "GameData/DataShopDefault")]
public class DataShopInfo : ScriptableObject
{
    public List<DataKnifeShopDefault> DataShop;
}

[System.Serializable]
public class DataKnifeShopDefault
{
    public TypeEquip Type;
    public int Number;
    public string NameBoss;
}
