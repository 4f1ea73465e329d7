/*
 * Holds prefab references assigned in the Inspector: monster bodies, hit and death effects, other
 * effects, coins, knives and items. The class has no logic; callers read a field and pass it to a
 * spawn call. MonsterController reads fields named Coin and Obs from
 * LoadRefPrefaps.Ins.PrefabsPool.
 */
using System;
using UnityEngine;

/// <summary>
/// This attribute lets a field of this type inside a MonoBehaviour or ScriptableObject be shown and
/// saved in the Inspector. Without it, none of these references would persist.
/// </summary>
[Serializable]
public class PrefabPools
{
    /// <summary>
    /// A C# name cannot start with a digit, so each ordinal gets a leading underscore, and the zero
    /// padding keeps 01 to 48 in name order. Renaming any serialized field here drops its assigned
    /// prefab unless the old name is mapped, for example with FormerlySerializedAs.
    /// </summary>
    public GameObject _01Monster_Metano;
    public GameObject _02Monster_Datara;
    public GameObject _03Monster_Kamaosy;
    public GameObject _04Monster_Conigo;
    public GameObject _05Monster_Hishona;
    public GameObject _06Monster_Ittanno;
    public GameObject _07Monster_Konysha;
    public GameObject _08Monster_Botchi;
    public GameObject _09Monster_Bakeku;
    public GameObject _10Monster_Nueta;
    public GameObject _11Monster_Deboar;
    public GameObject _12Monster_Medalion;
    public GameObject _13Monster_Lescottly;
    public GameObject _14Monster_KingGondor;
    public GameObject _15Monster_Lorbess;
    public GameObject _16Monster_Raelf;
    public GameObject _17Monster_Timebae;
    public GameObject _18Monster_GloomyTree;
    public GameObject _19Monster_Retard;
    public GameObject _20Monster_Schizo;
    public GameObject _21Monster_MadBug;
    public GameObject _22Monster_LeafReptile;
    public GameObject _23Monster_DeadlySkull;
    public GameObject _24Monster_KumbaHumba;
    public GameObject _25Monster_FloodyEye;
    public GameObject _26Monster_Hardy;
    public GameObject _27Monster_GiantFang;
    public GameObject _28Monster_Turthorn;
    public GameObject _29Monster_FatalFish;
    public GameObject _30Monster_Octobraino;
    public GameObject _31Monster_Drago;
    public GameObject _32Monster_Pumpinpok;
    public GameObject _33Monster_Carretor;
    public GameObject _34Monster_Rathish;
    public GameObject _35Monster_DemonEggys;
    public GameObject _36Monster_Strawdem;
    public GameObject _37Monster_Melonista;
    public GameObject _38Monster_Buzziness;
    public GameObject _39Monster_GolemmEgg;
    public GameObject _40Monster_Baskirator;
    public GameObject _41Monster_Vegettien;
    public GameObject _42Monster_VolloGol;
    public GameObject _43Monster_Mosnooc;
    public GameObject _44Monster_Tenyssyral;
    public GameObject _45Monster_SmallFooter;
    public GameObject _46Monster_Gosht_1;
    public GameObject _47Monster_Gosht_2;
    public GameObject _48Monster_Gosht_3;
    /// <summary>
    /// A field left unassigned in the Inspector reads as null at run time.
    /// </summary>
    public GameObject Circle_magic_monster_W;
    public GameObject Coin;
    public GameObject CoinFx;
    public GameObject Die_monster_E;
    public GameObject Die_monster_F;
    public GameObject Die_monster_M;
    public GameObject Die_monster_N;
    public GameObject Die_monster_W;
    public GameObject Fight_turn;
    public GameObject fx_continue;
    public GameObject fx_continue_break;
    public GameObject FxBgNormal;
    public GameObject FxFightBossEasy;
    public GameObject FxFightBossHard;
    public GameObject FxFightBossMedium;
    public GameObject FxKnife;
    public GameObject FxWinPvp;
    public GameObject FxWood;
    public GameObject FxWood2;
    public GameObject FxWood3;
    public GameObject FxWood4;
    public GameObject FxWood5;
    public GameObject FxWood6;
    public GameObject FxWood7;
    public GameObject FxWood8;
    public GameObject FxWood9;
    public GameObject Hit_coin;
    public GameObject Hit_knife;
    public GameObject Hit_monster_E;
    public GameObject Hit_monster_F;
    public GameObject Hit_monster_M;
    public GameObject Hit_monster_N;
    public GameObject Hit_monster_W;
    public GameObject Item;
    public GameObject ItemDrop_01;
    public GameObject ItemPvp;
    public GameObject Knife;
    /// <summary>
    /// MonsterController spawns its knife obstacles from a field named Obs, not Knife.
    /// </summary>
    public GameObject Obs;
    public GameObject point;
    public GameObject Power_up;
    public GameObject Stroke_upgrade;
}
