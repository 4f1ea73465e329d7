using System;
using UnityEngine;

/// <summary>
/// Pairs a clip with its own volume. Range keeps the inspector slider between 0 and 1.
/// </summary>
[Serializable]
public class SoundInfor
{
    public AudioClip Clip;
    [Range(0, 1)] public float Volume = 1;
}
/// <summary>
/// Serializable so the whole clip list shows and is assigned in the inspector of the object holding
/// it. Each field is one named clip, and callers reach a sound by its field name, as the bottom
/// menu does with Button_click1. Unity saves the assignments by field name, so renaming a field
/// drops the clip set in the inspector. A clip left unassigned stays null, so every caller gets
/// null for that sound.
/// </summary>
[Serializable]
public class SoundControllerTmp 
{
    public AudioClip Andccoin;
    public AudioClip Boss_defeated;
    public AudioClip Boss_fight;
    public AudioClip boss_fight1;
    public AudioClip boss_fight_sfx;
    public AudioClip Broken_Woodblock;
    /// <summary>
    /// Shared click sound for every bottom-menu button.
    /// </summary>
    public AudioClip Button_click1;
    public AudioClip Challenger_complete;
    public AudioClip Click_lock_item;
    public AudioClip CLick_Unlock_Knife;
    public AudioClip Coins_Drop;
    public AudioClip Continue;
    public AudioClip Do_Tien1;
    public AudioClip Double_xp;
    public AudioClip End_game_hien_score;
    public AudioClip endPowerUp;
    public AudioClip ev_knife_hit_1;
    public AudioClip Extra_continue;
    public AudioClip Get_Coin;
    public AudioClip Get_gift;
    public AudioClip High_score;
    public AudioClip Hit_Bakeku;
    public AudioClip Hit_Baskirator;
    public AudioClip Hit_Botchi;
    public AudioClip Hit_Buzziness;
    public AudioClip Hit_Cake;
    public AudioClip Hit_Can;
    public AudioClip Hit_Carretor;
    public AudioClip Hit_coin;
    public AudioClip Hit_Conigo;
    public AudioClip Hit_Datara;
    public AudioClip Hit_DeadlySkull;
    public AudioClip Hit_Deboar;
    public AudioClip Hit_DemonEggys;
    public AudioClip Hit_Drago;
    public AudioClip Hit_FatalFish;
    public AudioClip Hit_FloodyEye;
    public AudioClip Hit_Fruits;
    public AudioClip Hit_GiantFang;
    public AudioClip Hit_GloomyTree;
    public AudioClip Hit_GolemmEgg;
    public AudioClip Hit_Hardy;
    public AudioClip Hit_Hishona;
    public AudioClip Hit_Ittanno;
    public AudioClip Hit_Kamaosy;
    public AudioClip Hit_KingGondor;
    public AudioClip Hit_Knife;
    public AudioClip Hit_Konysha;
    public AudioClip Hit_LeafReptile;
    public AudioClip Hit_Lescottly;
    public AudioClip Hit_Lorbess;
    public AudioClip Hit_MadBugKumbaHumba;
    public AudioClip Hit_Medalion;
    public AudioClip Hit_Melonista;
    public AudioClip Hit_Metano;
    public AudioClip Hit_Mosnooc;
    public AudioClip Hit_Nueta;
    public AudioClip Hit_Octobraino;
    public AudioClip Hit_Pumpinpok;
    public AudioClip Hit_Raelf;
    public AudioClip Hit_Rathish;
    public AudioClip Hit_Retard;
    public AudioClip Hit_Rubber;
    public AudioClip Hit_Schizo;
    public AudioClip Hit_SmallFooter;
    public AudioClip Hit_Strawdem;
    public AudioClip Hit_Tenyssyral;
    public AudioClip Hit_Timebae;
    public AudioClip Hit_Turthorn;
    public AudioClip Hit_Vegettien;
    public AudioClip Hit_VolloGol;
    public AudioClip Hit_Wood;
    public AudioClip Monster_dead;
    public AudioClip Music_bg_loop;
    public AudioClip On_off_am_thanh;
    public AudioClip Phao_hoa1;
    public AudioClip Power_up_unlocked;
    public AudioClip Purchase;
    public AudioClip Random_Powerup;
    public AudioClip Seach_user1;
    public AudioClip Second_chance;
    public AudioClip SetBg;
    public AudioClip Start_fight;
    public AudioClip startPowerUp;
    public AudioClip Text_name;
    public AudioClip Throw_knife;
    public AudioClip Throw_knife2;
    public AudioClip Tim_duoc_User_choi1;
    public AudioClip Unclock_Knife;
    public AudioClip Unlock_Knife_Popup;
    public AudioClip Up_Graderandom_Powerup;
    public AudioClip Video_watch;
    public AudioClip You_Lose;
    public AudioClip You_Win;
}

/// <summary>
/// Plays every sound of the game through two AudioSources on its own object: one for effects and
/// one for the background loop. The settings start from PlayerPrefs (SoundKey and MusicKey, 0 is
/// on) and the settings panel sets them through OnSound and OnMusic.
/// </summary>
public class SoundController : MonoBehaviour
{
    public static SoundController Instance;

    private AudioSource _soundSource;
    private AudioSource _musicSource;
    private bool _onSound = true;
    private bool _onMusic = true;
    // Set when a stage clear stops the loop; it comes back once a stage is in play again or the
    // home screen shows.
    private bool _isMusicStopped;

    /// <summary>
    /// Effects play only while this is true; switching it off also cuts the effect playing.
    /// </summary>
    public bool OnSound
    {
        get { return _onSound; }
        set
        {
            _onSound = value;
            if (!_onSound)
            {
                _soundSource.Stop();
            }
        }
    }

    /// <summary>
    /// The background loop plays only while this is true; setting it starts or stops the loop.
    /// </summary>
    public bool OnMusic
    {
        get { return _onMusic; }
        set
        {
            _onMusic = value;
            if (_onMusic)
            {
                PlayBackgroundSound();
            }
            else
            {
                _musicSource.Stop();
            }
        }
    }

    private void Awake()
    {
        Instance = this;
        _soundSource = gameObject.AddComponent<AudioSource>();
        _musicSource = gameObject.AddComponent<AudioSource>();
        _musicSource.loop = true;
        OnSound = PlayerPrefs.GetInt(Config.SoundKey, 0) == 0;
    }

    private void Start()
    {
        // Started here, after every Awake, so the clip holder is ready.
        OnMusic = PlayerPrefs.GetInt(Config.MusicKey, 0) == 0;
    }

    private void Update()
    {
        if (!_isMusicStopped)
        {
            return;
        }

        bool isPlaying = GameController.Ins != null && GameController.Ins.IsPlaying;
        bool isHome = CanvasController.Ins != null && CanvasController.Ins.HomeScence.gameObject.activeInHierarchy;
        if (isPlaying || isHome)
        {
            _isMusicStopped = false;
            if (_onMusic)
            {
                PlayBackgroundSound();
            }
        }
    }

    private void PlayBackgroundSound()
    {
        // Already looping: left as it is, so opening the settings does not restart it.
        if (_musicSource.isPlaying || _isMusicStopped || LoadRefSounds.Ins == null)
        {
            return;
        }

        _musicSource.clip = LoadRefSounds.Ins.SoundControllerTmp.Music_bg_loop;
        _musicSource.Play();
    }

    public static void PlaySoundEffect(AudioClip clip, float volume = 1)
    {
        if (Instance == null || !Instance._onSound || clip == null)
        {
            return;
        }

        Instance._soundSource.PlayOneShot(clip, volume);
    }

    public static void StopSoundEffect()
    {
        if (Instance == null)
        {
            return;
        }

        Instance._soundSource.Stop();
    }

    public static void StopBackgroundSound()
    {
        if (Instance == null)
        {
            return;
        }

        Instance._musicSource.Stop();
        Instance._isMusicStopped = true;
    }
}
