/*
 * Loads the player's save from PlayerPrefs as JSON into the static PlayerData during Awake. On
 * first run it builds the save from the inspector-set PlayerDataDefault instead. Other code
 * changes the static PlayerData and calls SaveDataPlayer to write it back, and ResetDataPlayer
 * restores the default. Awake must run first, because both static methods rely on what it sets.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoadDataPlayer : MonoBehaviour
{
    public PlayerData PlayerDataDefault;
    public static PlayerData PlayerData;

    public static LoadDataPlayer Ins;

    private void Awake()
    {
        Ins = this;
        // A missing or empty key means first run. The default gets a name from "Player 1000" to
        // "Player 4999", since the upper bound of the int Random.Range is exclusive.
        if (PlayerPrefs.GetString(Config.PlayerData, "") == "")
        {
            PlayerDataDefault.NameFacebook = "Player " + UnityEngine.Random.Range(1000, 5000);

            string jsonPlayer = JsonUtility.ToJson(PlayerDataDefault);
            PlayerPrefs.SetString(Config.PlayerData, jsonPlayer);

            PlayerData = JsonUtility.FromJson<PlayerData>(jsonPlayer);
        }
        else
        {
            PlayerData = JsonUtility.FromJson<PlayerData>(PlayerPrefs.GetString(Config.PlayerData));
        }
    }
    /// <summary>
    /// Writes only what the static PlayerData currently holds, so changes made elsewhere persist
    /// only after this call.
    /// </summary>
    public static void SaveDataPlayer()
    {
        PlayerPrefs.SetString(Config.PlayerData, JsonUtility.ToJson(PlayerData));
    }

    public static void ResetDataPlayer()
    {
        string jsonPlayer = JsonUtility.ToJson(Ins.PlayerDataDefault);
        PlayerPrefs.SetString(Config.PlayerData, jsonPlayer);

        PlayerData = JsonUtility.FromJson<PlayerData>(jsonPlayer);

        SaveDataPlayer();
    }
}

[System.Serializable]
public class PlayerData
{
    public bool IsLoginFacebook;
    public bool IsLoginGoogle;

    public string NameFacebook;
    public string NameGoogle;

    public int Coin;
    public int IdKnife;

    public int ChapFruits;
    public int ChapCan;
    public int ChapCake;
    public int ChapRubber;

    public int HighState;
    public int HighScore;

    public int LevelPowerUp;
    public float XpPowerUp;

    public int PercentSecondChance;
    public int PercentExtraContinued;
    public int PercentMoreCoinFreeGift;
    public int PercentDoubleXp;

    public List<DataKnifeShopPlayer> DataKnifeShop = new List<DataKnifeShopPlayer>();

    public int LevelUpgradeSecondChance = 6;
    public int LevelUpgradeExtraContinued = 7;
    public int LevelUpgradeMoreCoinFreeGift = 8;
    public int LevelUpgradeDoubleXp = 9;
}

[System.Serializable]
public class DataKnifeShopPlayer
{
    public bool IsKnifeOpen;
    public int Count;
}
