// Reads the inspector's data from data/: the knife shop table, the default player, the zones,
// the mechanic lists and the opponent name and avatar lists.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Turns the files under a data directory into game objects and fills live scene objects with them.
/// The shop rows become a DataShopInfo asset, and player.json becomes the PlayerData. zones.json is
/// read into ZoneFile, whose field names are matched by reflection to same-named GameController
/// fields. Each level's Monster string is resolved to a prefab held by the given PrefabPools. The
/// loaders share no state, but LoadZones needs a PrefabPools that already holds its prefabs.
/// </summary>
[Serializable]
public class ShopRow
{
    /// <summary>
    /// Must spell a TypeEquip member exactly, since Enum.Parse here is case-sensitive and throws on
    /// any other text.
    /// </summary>
    public string Type;
    public int Number;
    public string NameBoss;
}

[Serializable]
public class ShopFile
{
    public List<ShopRow> DataShop;
}

[Serializable]
public class LevelRow
{
    public string Monster;
    public int CountKnife;
    public bool IsBoss;
    public int TypeObs;
    public int IdKnifeActive;
}

[Serializable]
public class ZoneRow
{
    public List<LevelRow> DataInfors;
}

/// <summary>One list per GameController zone list, named as the field it fills.</summary>
[Serializable]
public class ZoneFile
{
    /// <summary>
    /// Each name must equal a GameController field holding a List&lt;ZoneInfor&gt;, because
    /// LoadZones writes into the field with the same name.
    /// </summary>
    public List<ZoneRow> ListZone, ListChallenges1, ListChallenges2, ListChallenges3, ListChallenges4,
        ListPvpChallenges1, ListPvpChallenges2, ListPvpChallenges3, ListPvpChallenges4;
}

public static class GameData
{
    /// <summary>The knife shop table; each row's Type names a TypeEquip member.</summary>
    public static DataShopInfo LoadShop(string dataDir)
    {
        var file = JsonUtility.FromJson<ShopFile>(File.ReadAllText(Path.Combine(dataDir, "shop.json")));
        var shop = ScriptableObject.CreateInstance<DataShopInfo>();
        shop.name = "Shop";
        // Rows keep their file order, so row i becomes DataShop index i, the index other code uses
        // to look up prices and boss names.
        foreach (var row in file.DataShop)
        {
            shop.DataShop.Add(new DataKnifeShopDefault
            {
                Type = (TypeEquip)Enum.Parse(typeof(TypeEquip), row.Type),
                Number = row.Number,
                NameBoss = row.NameBoss
            });
        }
        return shop;
    }

    public static PlayerData LoadPlayer(string dataDir)
    {
        return JsonUtility.FromJson<PlayerData>(File.ReadAllText(Path.Combine(dataDir, "player.json")));
    }

    /// <summary>Fills the nine zone lists of the GameController; a level's Monster names a
    /// PrefabPools field.</summary>
    public static void LoadZones(string dataDir, GameController game, PrefabPools prefabs)
    {
        var file = JsonUtility.FromJson<ZoneFile>(File.ReadAllText(Path.Combine(dataDir, "zones.json")));
        // Each list is handled on its own, so the order GetFields returns them in does not matter.
        foreach (var field in typeof(ZoneFile).GetFields())
        {
            var zones = new List<ZoneInfor>();
            var rows = (List<ZoneRow>)field.GetValue(file);
            for (var i = 0; i < rows.Count; i++)
            {
                var zone = ScriptableObject.CreateInstance<ZoneInfor>();
                // For example, the third zone of ListChallenges2 is named ListChallenges2_2.
                zone.name = field.Name + "_" + i;
                foreach (var level in rows[i].DataInfors)
                {
                    // Matched by exact field name, and the GameObject is read from the prefabs
                    // instance that was passed in.
                    var monster = typeof(PrefabPools).GetField(level.Monster);
                    if (monster == null) throw new InvalidDataException("zones.json: no monster prefab " + level.Monster);
                    zone.DataInfors.Add(new DataInfor
                    {
                        Monster = (GameObject)monster.GetValue(prefabs),
                        CountKnife = level.CountKnife,
                        IsBoss = level.IsBoss,
                        TypeObs = level.TypeObs,
                        IdKnifeActive = level.IdKnifeActive
                    });
                }
                zones.Add(zone);
            }
            // Replaces the whole list on the game, so zones loaded before are dropped.
            typeof(GameController).GetField(field.Name).SetValue(game, zones);
        }
    }

    /// <summary>mechanics.txt: one list a line, the GameController field then its entries.</summary>
    public static void LoadMechanics(string dataDir, GameController game)
    {
        foreach (var line in File.ReadAllLines(Path.Combine(dataDir, "mechanics.txt")))
        {
            // For example, the line "Foo a\tb" sets field Foo to [a, b]. A line holding only a
            // name sets an empty list, and a later line for the same field overwrites an earlier
            // one.
            var words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#")) continue;
            var field = typeof(GameController).GetField(words[0]);
            if (field == null) throw new InvalidDataException("mechanics.txt: no list " + words[0]);
            field.SetValue(game, new List<string>(words[1..]));
        }
    }

    /// <summary>Each TextAsset field of the versus panel from opponents/&lt;field&gt;.txt.</summary>
    public static void LoadOpponents(string dataDir, PanelPvpController panel)
    {
        // Only public instance fields typed exactly TextAsset are filled, and each one needs its
        // file, or ReadAllText throws.
        foreach (var field in typeof(PanelPvpController).GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            if (field.FieldType != typeof(TextAsset)) continue;
            var text = File.ReadAllText(Path.Combine(dataDir, "opponents", field.Name + ".txt"));
            field.SetValue(panel, new TextAsset(text) { name = field.Name });
        }
    }
}
