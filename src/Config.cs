/*
 * Holds shared string keys and names, plus two editor-created data types. PlayerData, IsVipMember,
 * No_Ads and No_Ads_Continue serve as PlayerPrefs keys in the save and purchase code, and
 * Animation2 names the Spine animation played by FxFightController.
 */
using UnityEngine;

/// <summary>
/// Every member except IsTrailVipMember is const or static, so the rest are read through the class
/// name without an instance.
/// </summary>
public class Config
{
    public const string Monster = "Monster";
    public const string Knife = "Knife";
    public const string Prefaps = "Prefaps";
    public const string Obs = "Obs";
    /// <summary>
    /// STAGE and Challenges end in a space, so any text appended to them stays separated from the
    /// word.
    /// </summary>
    public const string STAGE = "STAGE ";
    public const string PoolUi = "PoolUi";
    public const string PoolUiPvp = "PoolUiPvp";
    public const string Coin = "Coin";
    public const string KnifeIdle = "KnifeIdle";
    public static string DateTimeGif = "DateTimeGif";
    public bool IsTrailVipMember;
    public const string Idle = "Idle";
    public const string Hit = "Hit";
    public static string PlayerData = "PlayerData";
    public static string SoundKey = "SoundKey";
    public static string MusicKey = "MusicKey";
    public static string VibrateKey = "VibrateKey";
    public static string LeftHandKey = "LeftHandKey";
    public static string Challenges = "Challenges ";

    public static string Fruits = "Fruits";
    public static string Can = "Can";
    public static string Cake = "Cake";
    public static string Rubber = "Rubber";
    public static string No_Ads = "No_Ads";
    public static string No_Ads_Continue = "No_Ads_And_Continue";

    public static string NeverRate = "NeverRate";

    public static string UserAllKnife = "UserAllKnife";

    public static string Animation2 = "animation2";

    public static string PopularBoss = "Popular_boss";
    public static string LegendaryBoss = "Legendary_boss";
    public static string ScarceBoss = "Scarce_boss";
    public static string IsVipMember = "IsVipMember";
    public static string KnifeUiDemoNormal = "KnifeUiDemoNormal";
    public static string KnifeUiDemo = "KnifeUiDemo";
}

/// <summary>
/// Created from the editor's GameData/AiInfo menu. It holds a single Info, not a list.
/// </summary>
[System.Serializable]
[CreateAssetMenu(fileName ="AiInfo",menuName = "GameData/AiInfo")]
public class AiInfo : ScriptableObject
{
    public Info LstInfo;
}
[System.Serializable]
public class Info
{
    public string NameJapan;
    public string NameItalia;
    public string NameGermany;
    public string NameFrance;
    public string NameSpain;
    public string NamePortugal;
    public string NameEngland;
    public string NameKorea;
    public string NameChina;
    public string NameThailand;
}
