/*
 * A singleton controller starts a run in one of three modes (normal, challenges or versus) and
 * loads the monster for each stage. PlayGame, StartChallenges and MultiGame each reset the play
 * timer and counters. Each then fills _listSelect with repeated copies of a zone list, sets
 * exactly one mode flag and calls LoadStage. LoadStage reads the level data at
 * _listSelect[CurrentStage].DataInfors[CurrentLevel], clears the pools and prepares the monster.
 * It picks hit effects from the monster's skin name, scales the monster in and then schedules
 * SpawnKnife. Coin totals reach every panel through the ShowCoinHandle delegate, which Start wires
 * to ShowCoin.
 */
using System.Collections.Generic;
using Spine.Unity;
using DG.Tweening;
using PathologicalGames;
using System.Linq;
using UnityEngine;
public partial class GameController : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so other scripts reach the controller through this field; if several
    /// instances wake, the last one wins.
    /// </summary>
    public static GameController Ins;

    [SerializeField]
    private List<ZoneInfor> _listSelect;
    public DataShopInfo DataShop;

    public Transform SpawnKnifePoss;
    public Transform MonsterPossition;
    public SpriteRenderer BackGround;
    public List<Sprite> ListSprite;
    public Sprite KnifeSmallObs;
    public List<Sprite> ListShadowSprite;

    public int CountKnifeHit = 0;
    [SerializeField]
    private int _countKnife;

    /// <summary>
    /// Set in LoadStage to CurrentLevel + 1 + CurrentStage * CountLevel, a 1-based overall
    /// position. With 5 levels per stage, stage 2 and level 3 give 3 + 1 + 10 = 14.
    /// </summary>
    public int CountStageFinish;
    public int CountLevel;
    public int CurrentLevel;
    public int CurrentStage;
    public bool IsPlaying = false;
    /// <summary>
    /// PlayGame and StartChallenges set these three counters back to 1; MultiGame leaves them
    /// unchanged.
    /// </summary>
    public int CountContinue;
    public int CountSecondChange;
    public int CountExTraContinue;
    public List<GameObject> KnifeList;
    [System.NonSerialized]
    public GameObject EffectHit;
    [System.NonSerialized]
    public GameObject EffectHitBreak;
    public Sprite ActiveItemKnife;
    public Sprite HideItemKnife;
    public Color ColorLevelOn;
    public Color ColorLevelOff;
    /// <summary>
    /// Start subscribes ShowCoin, so invoking this with a coin total refreshes the coin text on
    /// every panel.
    /// </summary>
    public System.Action<int> ShowCoinHandle;
    public List<int> ListEquipIdKnife;

    /// <summary>
    /// Each run entry point sets exactly one of these three flags. LoadStage checks them in the
    /// order normal, versus, challenges.
    /// </summary>
    public bool ModeNormal;
    public bool ModeChallenges;
    public bool ModeMulltil;
    /// <summary>
    /// Level data for the current stage and level, set at the top of LoadStage. In versus mode its
    /// CountKnife is overwritten from the stage count.
    /// </summary>
    private DataInfor _dataMonster;
    public List<Sprite> ListBackGround;

    /// <summary>
    /// Incremented by PlayGame and StartChallenges but not by MultiGame.
    /// </summary>
    public int CountPlayShowRate;
    public int ExpBoss;
    public string ChapName;

    /// <summary>
    /// Used by StartChallenges as the starting CurrentStage, so it must index into the 26 copies
    /// placed in _listSelect.
    /// </summary>
    public int Challenges;


    private AudioClip _hitAudioClip;


    public int CountClickBtnWatchVideo = 0;

    private int _repeatStage;
    private bool _isRepeatStage = false;
    public List<ZoneInfor> ListZone;
    public List<ZoneInfor> ListChallenges1;
    public List<ZoneInfor> ListChallenges2;
    public List<ZoneInfor> ListChallenges3;
    public List<ZoneInfor> ListChallenges4;

    public List<ZoneInfor> ListPvpChallenges1;
    public List<ZoneInfor> ListPvpChallenges2;
    public List<ZoneInfor> ListPvpChallenges3;
    public List<ZoneInfor> ListPvpChallenges4;

    /// <summary>
    /// MultiGame sets this when Random.Range(0, 100) returns 51..99, which is 49 of 100 values. The
    /// other modes set it to false.
    /// </summary>
    public bool AiComputer;
    public LayerMask LayerMask;
    public float Angle;
    public Transform PossAi;
    public Transform PossAi2;
    public int Turn = 0;
    public int CountKnifeTurn;
    [System.NonSerialized]
    public Sprite AiSprite;
    [System.NonSerialized]
    public string AiName;
    [System.NonSerialized]
    public Sprite KnifeSpriteAi;

    public Sprite[] CoinWinPvp;
    public Sprite ImagePlayer;

    private int idMechanicStage;
    private int typeObsOld;

    private int idknifeOld;
    private int stageOld;
    public int CountPlay;
    /// <summary>
    /// Seconds of play, counted up once per second by RunCountTimePlay and reset to 0 at each run
    /// start.
    /// </summary>
    public int TimePlay;


    private string BossDefeat;

    // Mechanic names per stage, filled in the inspector; each entry is also a monster Animator
    // state name.
    public List<string> Mechanic1;
    public List<string> Mechanic2;
    public List<string> Mechanic3;
    public List<string> Mechanic4;
    public List<string> Mechanic5;
    public List<string> Mechanic6;
    public List<string> Mechanic7;
    public List<string> Mechanic8;
    public List<string> Mechanic9;
    public List<string> Mechanic10;
    public List<string> Mechanic11;
    public List<string> Mechanic12;
    public List<string> Mechanic13;
    public List<string> Mechanic14;
    public List<string> Mechanic15;
    public List<string> Mechanic16;
    public List<string> Mechanic17;
    public List<string> Mechanic18;
    public List<string> Mechanic19;
    public List<string> Mechanic20;
    public List<string> Mechanic21;
    public List<string> Mechanic22;
    public List<string> Mechanic23;
    public List<string> Mechanic24;
    public List<string> Mechanic25;
    public List<string> Mechanic26;
    public List<string> Mechanic27;
    public List<string> Mechanic28;
    public List<string> Mechanic29;
    public List<string> Mechanic30;
    public List<string> Mechanic31;
    public List<string> Mechanic32;
    public List<string> Mechanic33Enless;
    /// <summary>
    /// Shuffled when MultiGame starts and again every 14 stages. LoadStage indexes it with
    /// CountStageFinish % 14, so it needs at least 14 entries.
    /// </summary>
    public List<string> MechanicPvp;

    // Owned knife ids, rebuilt by the shop; the use-all option picks a random one for each knife.
    public List<int> ListIdKnifeActive = new List<int>();
    private List<Transform> _listCountKnife = new List<Transform>();
    private List<Transform> _listCountKnifePvp = new List<Transform>();
    // Lets the mechanic test button start once; TestHandle sets it back when it ends.
    private bool _isNext = true;

    void Awake()
    {
        Ins = this;
        // Caps rendering at 80 frames per second.
        Application.targetFrameRate = 80;
    }

    // Start is called before the first frame update
    void Start()
    {



        // The subscription must come before the call, because invoking a delegate with no
        // subscribers throws a NullReferenceException.
        ShowCoinHandle += ShowCoin;
        ShowCoinHandle(LoadDataPlayer.PlayerData.Coin);
        // Cleared just before the shop controller's Start is called explicitly on the next line.
        ListIdKnifeActive = new List<int>();
        CanvasController.Ins.ShopScence.GetComponent<ShopScenceController>().Start();
        _hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_Wood;
    }
    public void StartChallenges(List<ZoneInfor> listChallenges)
    {
        TimePlay = 0;
        // CancelInvoke with no arguments stops every pending Invoke on this behaviour. That covers
        // the previous run's timer and any SpawnKnife still scheduled by an earlier LoadStage, so
        // restarting never doubles the count.
        CancelInvoke();
        // The first tick comes after 1 second, then one tick every second. The method is found by
        // its string name, so renaming RunCountTimePlay silently stops the timer.
        InvokeRepeating("RunCountTimePlay", 1f,1);
        PrefabsPoolControl.SpawnPool.DespawnAll();
        _listSelect.Clear();
        _listSelect.AddRange(listChallenges);
        // One copy plus 25 more gives 26 copies; a 3-zone list yields 78 entries.
        for (int i = 0; i < 25; i++)
        {
            _listSelect.AddRange(listChallenges);
        }



        ModeNormal = false;
        ModeChallenges = true;
        ModeMulltil = false;
        AiComputer = false;
        CountContinue = 1;
        CountExTraContinue = 1;
        CountSecondChange = 1;

        ListEquipIdKnife.Clear();

        CurrentLevel = 0;
        CurrentStage = Challenges;
        CountPlayShowRate++;
        CountKnifeHit = 0;
        CountStageFinish = 0;
        LoadStage();
    }
    private void RunCountTimePlay(){
        TimePlay++;
    }

    public void MultiGame()
    {
        
        TimePlay = 0;
        CancelInvoke();
        InvokeRepeating("RunCountTimePlay", 1f,1);
        AiComputer = Random.Range(0, 100) > 50;
        PrefabsPoolControl.SpawnPool.DespawnAll();
        _listSelect.Clear();
        // The integer range is 250..1249, so each of the four bands (250–499, 500–749, 750–999,
        // 1000–1249) holds 250 values, a 25% chance each. The backgrounds used are indices 1..4,
        // so ListBackGround needs at least 5 entries.
        int random = Random.Range(250, 1250);
        if (random < 500)
        {
            _listSelect.AddRange(ListPvpChallenges1);
            // One copy plus 20 more gives 21 copies of the chosen versus list.
            for (int i = 0; i < 20; i++)
            {
                _listSelect.AddRange(ListPvpChallenges1);
            }
            BackGround.sprite = ListBackGround[1];
            ChapName = Config.Fruits;
        }
        else if (random < 750)
        {
            _listSelect.AddRange(ListPvpChallenges2);
            for (int i = 0; i < 20; i++)
            {
                _listSelect.AddRange(ListPvpChallenges2);
            }
            BackGround.sprite = ListBackGround[2];
            ChapName = Config.Can;
        }
        else if (random < 1000)
        {
            _listSelect.AddRange(ListPvpChallenges3);
            for (int i = 0; i < 20; i++)
            {
                _listSelect.AddRange(ListPvpChallenges3);
            }
            BackGround.sprite = ListBackGround[3];
            ChapName = Config.Cake;
        }
        else
        {
            _listSelect.AddRange(ListPvpChallenges4);
            for (int i = 0; i < 20; i++)
            {
                _listSelect.AddRange(ListPvpChallenges4);
            }
            BackGround.sprite = ListBackGround[4];
            ChapName = Config.Rubber;
        }

        // Sorting on a fresh random key per element shuffles the mechanic order for this match.
        MechanicPvp = MechanicPvp.OrderBy(x => Random.value).ToList();

        ModeMulltil = true;
        ModeNormal = false;
        ModeChallenges = false;

        ListEquipIdKnife.Clear();

        CurrentLevel = 0;
        CurrentStage = 0;
        CountKnifeHit = 0;
        CountStageFinish = 0;
        // LoadStage despawns everything in SpawnPool. The fight banner is therefore spawned after
        // it, or the banner would be removed at once.
        LoadStage();

        SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Start_fight, 1f);
        // Playing from normalized time 0 restarts the animation when a pooled banner is reused.
        PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool.Fight_turn).GetComponent<Animator>().Play("Fight", -1, 0);

    }

    public void PlayGame()
    {
        TimePlay = 0;
        CancelInvoke();
        InvokeRepeating("RunCountTimePlay", 1f,1);
        PrefabsPoolControl.SpawnPool.DespawnAll();

        // Reads the saved background index, defaulting to 0, and uses it directly as an index into
        // ListBackGround.
        int idBackGround = PlayerPrefs.GetInt("IdBackGround", 0);
        BackGround.sprite = ListBackGround[idBackGround];

        _listSelect.Clear();
        // 200 copies of ListZone let CurrentStage advance far before reaching the end of the list.
        for (int i = 0; i < 200; i++)
        {
            _listSelect.AddRange(ListZone);
        }

        ModeNormal = true;
        ModeChallenges = false;
        ModeMulltil = false;
        AiComputer = false;
        CountContinue = 1;
        CountExTraContinue = 1;
        CountSecondChange = 1;

        ListEquipIdKnife.Clear();

        CurrentLevel = 0;
        CurrentStage = 0;
        CountKnifeHit = 0;
        CountStageFinish = 0;
        CountPlayShowRate++;
        LoadStage();
        // Each normal run adds 1 to Count on shop entries 1–6 and 9, then saves. DataKnifeShop
        // must contain at least 10 entries.
        LoadDataPlayer.PlayerData.DataKnifeShop[1].Count++;
        LoadDataPlayer.PlayerData.DataKnifeShop[2].Count++;
        LoadDataPlayer.PlayerData.DataKnifeShop[3].Count++;
        LoadDataPlayer.PlayerData.DataKnifeShop[4].Count++;
        LoadDataPlayer.PlayerData.DataKnifeShop[5].Count++;
        LoadDataPlayer.PlayerData.DataKnifeShop[6].Count++;
        LoadDataPlayer.PlayerData.DataKnifeShop[9].Count++;
        
        LoadDataPlayer.SaveDataPlayer();

    }

    /// <summary>
    /// Writes the same text to ten panels. If any panel lacks the named component, GetComponent
    /// returns null and the field access throws, so the later panels are skipped.
    /// </summary>
    private void ShowCoin(int coin)
    {
        CanvasController.Ins.HomeScence.GetComponent<HomeScenceController>().TextCoin.text = coin.ToString();
        CanvasController.Ins.GameScence.GetComponent<GameScenceController>().TextCoin.text = coin.ToString();
        CanvasController.Ins.ShopScence.GetComponent<ShopScenceController>().TextCoin.text = coin.ToString();
        CanvasController.Ins.SettingScence.GetComponent<SettingScenceController>().TextCoin.text = coin.ToString();
        CanvasController.Ins.PanelDone.GetComponent<PanelDoneStageController>().TextCoin.text = coin.ToString();
        CanvasController.Ins.PanelSellectChap.GetComponent<PanelChallengesController>().TextCoin.text = coin.ToString();
        CanvasController.Ins.PanelDoneChallengs.GetComponent<PanelDoneChallengsController>().TextCoin.text = coin.ToString();
        CanvasController.Ins.PanelPvp.GetComponent<PanelPvpController>().TextCoin.text = coin.ToString();
        CanvasController.Ins.GameScencePvp.GetComponent<GameScenceController>().TextCoin.text = coin.ToString();
        CanvasController.Ins.PanelPowerUp.GetComponent<PanelPowerUp>().TextCoin.text = coin.ToString();

    }




    public void LoadStage()
    {

        // CountLevel is the level count of the current stage, and CurrentLevel must stay below it
        // for the next line to succeed.
        CountLevel = _listSelect[CurrentStage].DataInfors.Count;
        _dataMonster = _listSelect[CurrentStage].DataInfors[CurrentLevel];


        CountStageFinish = CurrentLevel + 1 + CurrentStage * CountLevel;



        PrefabsPoolControl.SpawnPool.DespawnAll();

        // Both UI pools are cleared as well, so no per-stage UI from the previous stage survives.
        PoolManager.Pools[Config.PoolUi].DespawnAll();
        PoolManager.Pools[Config.PoolUiPvp].DespawnAll();
        IsPlaying = true;
        int currentStage = 1;
        if (ModeNormal)
        {
            // In normal mode this method does not spawn a monster; the coroutine loads the
            // obstacles and knife count, and a background effect is spawned at the knife point.
            StartCoroutine(Normal_LoadObsAndCountKnife());
            PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool.FxBgNormal, SpawnKnifePoss.position, Quaternion.identity);
        }
        else if (ModeMulltil)
        {


            // The mechanic comes from the position in the current 14-entry cycle. For example,
            // CountStageFinish 15 reads index 1.
            string currentMechanic = MechanicPvp[CountStageFinish % 14];


            // The reshuffle happens after this stage's mechanic has been read. At CountStageFinish
            // 14, index 0 of the old order is used and the rest of the cycle uses the new order.
            if (CountStageFinish % 14 == 0)
            {
                MechanicPvp = MechanicPvp.OrderBy(x => Random.value).ToList();
            }

            // Knife count rises with each block of 14 stages: 0–13 gives 12 knives, 14–27 gives
            // 14, 28–41 gives 16 and 42 onward gives 18.
            int level = CountStageFinish / 14;
            if(level == 0 ){
                _dataMonster.CountKnife = 12;
            }else if (level == 1 ){
                _dataMonster.CountKnife = 14;
            }
            else if (level == 2 ){
                _dataMonster.CountKnife = 16;
            }
            else{
                _dataMonster.CountKnife = 18;
            }
            

            // The monster spawns at the current MonsterPossition, and the field is then replaced
            // by the spawned transform. The next stage therefore spawns where this monster stands.
            MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(_dataMonster.Monster, MonsterPossition.position, Quaternion.identity);
            // Versus monsters get the shuffled mechanic name and a random value from 0 to 3, since
            // the integer upper bound is exclusive.
            MonsterPossition.GetComponent<MonsterController>().InitData(currentMechanic, Random.Range(0, 4));
            // Effects are chosen by a substring of the Spine initial skin name. The first match in
            // the order Metal, Nature, Water, Fire, Earth wins, and no match falls back to the
            // Earth effects.
            if (MonsterPossition.GetComponent<MonsterController>().MonsterRenderer.initialSkinName.Contains("Metal"))
            {
                EffectHit = LoadRefPrefaps.Ins.PrefabsPool.Hit_monster_M;
                EffectHitBreak = LoadRefPrefaps.Ins.PrefabsPool.Die_monster_M;
            }
            else if (MonsterPossition.GetComponent<MonsterController>().MonsterRenderer.initialSkinName.Contains("Nature"))
            {
                EffectHit = LoadRefPrefaps.Ins.PrefabsPool.Hit_monster_N;
                EffectHitBreak = LoadRefPrefaps.Ins.PrefabsPool.Die_monster_N;
            }
            else if (MonsterPossition.GetComponent<MonsterController>().MonsterRenderer.initialSkinName.Contains("Water"))
            {
                EffectHit = LoadRefPrefaps.Ins.PrefabsPool.Hit_monster_W;
                EffectHitBreak = LoadRefPrefaps.Ins.PrefabsPool.Die_monster_W;
            }
            else if (MonsterPossition.GetComponent<MonsterController>().MonsterRenderer.initialSkinName.Contains("Fire"))
            {
                EffectHit = LoadRefPrefaps.Ins.PrefabsPool.Hit_monster_F;
                EffectHitBreak = LoadRefPrefaps.Ins.PrefabsPool.Die_monster_F;
            }
            else if (MonsterPossition.GetComponent<MonsterController>().MonsterRenderer.initialSkinName.Contains("Earth"))
            {
                EffectHit = LoadRefPrefaps.Ins.PrefabsPool.Hit_monster_E;
                EffectHitBreak = LoadRefPrefaps.Ins.PrefabsPool.Die_monster_E;
            }
            else
            {
                EffectHit = LoadRefPrefaps.Ins.PrefabsPool.Hit_monster_E;
                EffectHitBreak = LoadRefPrefaps.Ins.PrefabsPool.Die_monster_E;
            }
        }
        else if(ModeChallenges){
             // In challenges mode the overall stage position, as a string, is passed as the
             // mechanic name along with the level's TypeObs.
             currentStage = CountStageFinish;
             MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(_dataMonster.Monster, MonsterPossition.position, Quaternion.identity);
            MonsterPossition.GetComponent<MonsterController>().InitData(currentStage.ToString(), _dataMonster.TypeObs);
            if (MonsterPossition.GetComponent<MonsterController>().MonsterRenderer.initialSkinName.Contains("Metal"))
            {
                EffectHit = LoadRefPrefaps.Ins.PrefabsPool.Hit_monster_M;
                EffectHitBreak = LoadRefPrefaps.Ins.PrefabsPool.Die_monster_M;
            }
            else if (MonsterPossition.GetComponent<MonsterController>().MonsterRenderer.initialSkinName.Contains("Nature"))
            {
                EffectHit = LoadRefPrefaps.Ins.PrefabsPool.Hit_monster_N;
                EffectHitBreak = LoadRefPrefaps.Ins.PrefabsPool.Die_monster_N;
            }
            else if (MonsterPossition.GetComponent<MonsterController>().MonsterRenderer.initialSkinName.Contains("Water"))
            {
                EffectHit = LoadRefPrefaps.Ins.PrefabsPool.Hit_monster_W;
                EffectHitBreak = LoadRefPrefaps.Ins.PrefabsPool.Die_monster_W;
            }
            else if (MonsterPossition.GetComponent<MonsterController>().MonsterRenderer.initialSkinName.Contains("Fire"))
            {
                EffectHit = LoadRefPrefaps.Ins.PrefabsPool.Hit_monster_F;
                EffectHitBreak = LoadRefPrefaps.Ins.PrefabsPool.Die_monster_F;
            }
            else if (MonsterPossition.GetComponent<MonsterController>().MonsterRenderer.initialSkinName.Contains("Earth"))
            {
                EffectHit = LoadRefPrefaps.Ins.PrefabsPool.Hit_monster_E;
                EffectHitBreak = LoadRefPrefaps.Ins.PrefabsPool.Die_monster_E;
            }
            else
            {
                EffectHit = LoadRefPrefaps.Ins.PrefabsPool.Hit_monster_E;
                EffectHitBreak = LoadRefPrefaps.Ins.PrefabsPool.Die_monster_E;
            }
        }



        // Killing earlier tweens first lets the new scale tween start cleanly from 0.68.
        MonsterPossition.DOKill();
        MonsterPossition.localScale = new Vector3(0.68f, 0.68f);
        // Versus and boss stages scale in over 0.3 s, then wait 1.3 s or 2.3 s via Invoke before
        // SpawnKnife. Challenges and other normal stages call SpawnKnife when the 0.31 s tween
        // completes. Invoke-scheduled calls are cancelled by CancelInvoke at the next run start.
        if (ModeMulltil)
        {
            MonsterPossition.DOScale(Vector3.one, 0.3f).SetAutoKill(true);
            Invoke("SpawnKnife", 1.3f);
        }
        else if(ModeChallenges){
            MonsterPossition.DOScale(Vector3.one, 0.31f).SetAutoKill(true).OnComplete(SpawnKnife);
        }
        else if (_dataMonster.IsBoss)
        {
            MonsterPossition.DOScale(Vector3.one, 0.3f).SetAutoKill(true);
            Invoke("SpawnKnife", 2.3f);
        }
        else
        {
            MonsterPossition.DOScale(Vector3.one, 0.31f).SetAutoKill(true).OnComplete(SpawnKnife);
        }


        // Called last, after the mode branch has set the monster, the effects and
        // CountStageFinish.
        LoadInfoStage();
    }
}
