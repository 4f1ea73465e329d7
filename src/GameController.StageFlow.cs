/*
 * Builds each stage's knife supply and on-screen icons, fires knives, and runs the end-of-stage
 * flow for normal, challenge and two-player (PvP) modes. LoadInfoStage fills _countKnife and the
 * pooled icon lists. UpdateCountKnife then counts knives down from the end of _listCountKnife, and
 * StageFinish acts only once _countKnife reaches zero. StageFinish hands off to the NextStage or
 * RepeatStage coroutine, and StageFail hands off to ShowPanelContinue. The IsPlaying flag is
 * cleared at the start of each of these coroutines and gates SpawnKnife, so knives can only spawn
 * while a stage is live.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using PathologicalGames;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public partial class GameController : MonoBehaviour
{
    private void LoadInfoStage()
    {
        // The challenge bonus below is added to this stage's count, not to the stored monster data.
        _countKnife = _dataMonster.CountKnife;
        if (ModeChallenges)
        {
            if (CountStageFinish > 100)
            {
                _countKnife += 5;
            }
            else if (CountStageFinish > 80)
            {
                _countKnife += 4;
            }
            else if (CountStageFinish > 60)
            {
                _countKnife += 3;
            }
            else if (CountStageFinish > 40)
            {
                _countKnife += 2;
            }

            if (CountStageFinish > 20)
            {
                _countKnife += 1;
            }
        }

        // Two-player mode needs an even knife count, so an odd count is rounded up. For example, 7
        // becomes 8.
        if (ModeMulltil && (_countKnife % 2 != 0))
        {
            _countKnife += 1;
        }

        // Icons are spawned fresh from the UI pool each stage. The list is cleared first so no
        // stale references from the last stage stay behind.
        _listCountKnife.Clear();
        var gameScenceController = !ModeMulltil
            ? CanvasController.Ins.GameScence.GetComponent<GameScenceController>()
            : CanvasController.Ins.GameScencePvp.GetComponent<GameScenceController>();
        for (var i = 0; i < _countKnife; i++)
        {
            var itemKnife = PoolManager.Pools[Config.PoolUi].Spawn(LoadRefPrefaps.Ins.PrefabsPool.Item, CanvasController.Ins.transform);
            _listCountKnife.Add(itemKnife);
        }

        // Sorting by object name gives the list a fixed order that does not depend on spawn order.
        // UpdateCountKnife relies on this order because it marks icons from the last index
        // backwards.
        _listCountKnife = _listCountKnife.OrderBy(n => n.gameObject.name).ToList();
        // The stored hand setting defaults to 0, which places icons on the left holder with no
        // rotation. Any other value uses the right holder, rotated -90 degrees about z.
        if (PlayerPrefs.GetInt(Config.LeftHandKey, 0) == 0)
        {
            foreach (var t in _listCountKnife)
            {
                t.SetParent(gameScenceController.LeftHandleKnife);
                t.localEulerAngles=Vector3.zero;
            }
        }
        else
        {
            foreach (var t in _listCountKnife)
            {
                t.SetParent(gameScenceController.RightHandleKnife);
                t.localEulerAngles=Vector3.forward * -90;
            }
        }

        if (ModeMulltil)
        {
            var gameScenePvpController = CanvasController.Ins.GameScencePvp.GetComponent<GameScencePvpController>();
            Turn = 1;
            // The first turn gets a quarter of the knives left after holding two back, rounded up.
            // For example, 10 knives gives ceil(8 / 4) = 2. SetCountKnifeTurnMulti handles the
            // later turns.
            CountKnifeTurn = (int) Math.Ceiling((_countKnife - 2) / 4f);
            _listCountKnifePvp.Clear();
            for (var i = 0; i < CountKnifeTurn; i++)
            {
                var itemKnife =
                    PoolManager.Pools[Config.PoolUiPvp].Spawn(LoadRefPrefaps.Ins.PrefabsPool.ItemPvp,
                        CanvasController.Ins.transform);
                _listCountKnifePvp.Add(itemKnife);
            }

            _listCountKnifePvp = _listCountKnifePvp.OrderBy(n => n.gameObject.name).ToList();
            // With AiComputer set, the turn icons go under Pvp2 and the second name is
            // highlighted. Otherwise they go under Pvp1 and the first name is highlighted.
            if (AiComputer)
            {
                foreach (var t in _listCountKnifePvp)
                {
                    t.SetParent(gameScenePvpController.Pvp2);
                    t.localScale = Vector3.one;
                }

                gameScenePvpController.ImgUserName1.GetComponent<Image>().color = Color.grey;
                gameScenePvpController.ImgUserName2.GetComponent<Image>().color = Color.white;
            }
            else
            {
                foreach (var t in _listCountKnifePvp)
                {
                    t.SetParent(gameScenePvpController.Pvp1);
                    t.localScale = Vector3.one;
                }

                gameScenePvpController.ImgUserName1.GetComponent<Image>().color = Color.white;
                gameScenePvpController.ImgUserName2.GetComponent<Image>().color = Color.grey;
            }
        }

        // Only four level indicator children exist. Above level 3 they are all hidden, but the line
        // after this block still colours child CurrentLevel, so CountLevel must provide a child at that index.
        if (CurrentLevel > 3)
        {
            for (var i = 0; i < 4; i++)
            {
                gameScenceController.CountLevel.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
        else
        {
            for (var i = 0; i < 4; i++)
            {
                gameScenceController.CountLevel.transform.GetChild(i).gameObject.SetActive(true);
                if (i > CurrentLevel)
                {
                    gameScenceController.CountLevel.transform.GetChild(i).GetComponent<Image>().color = ColorLevelOff;
                }
            }
        }

        // Lower indicators are not recoloured in this method. Only those above CurrentLevel are
        // greyed, and the current one is lit here.
        gameScenceController.CountLevel.transform.GetChild(CurrentLevel).GetComponent<Image>().color = ColorLevelOn;
        gameScenceController.TextCountKnife.text = CountKnifeHit.ToString();
        if (ModeNormal||ModeMulltil)
        {
            // Challenge mode shows CurrentStage plus one, so the zero-based stage index appears
            // starting from 1.
            gameScenceController.TextCurrentStage.text = Config.STAGE + CountStageFinish;
        }
        else if (ModeChallenges)
        {
            gameScenceController.TextCurrentStage.text = ChapName + " Challenges " + (CurrentStage+1);
        }
    }

    public void SpawnKnife()
    {
        // The IsPlaying guard stops knives from spawning during transitions, after a failure, or
        // while a panel is showing.
        if (!IsPlaying)
        {
            return;
        }

        if (_countKnife > 0)
        {
            // The knife comes from a pool and may be a reused instance. Reset is called to clear
            // whatever state it kept from its last throw.
            var knife = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool.Knife, SpawnKnifePoss.position,
                Quaternion.identity);
            knife.GetComponent<KnifeController>().Reset();
            if (ModeMulltil)
            {
                // In two-player mode, each new knife restarts the turn timer.
                CanvasController.Ins.GameScencePvp.GetComponent<GameScencePvpController>().SetTimeTurn();
            }
        }
    }

    public void UpdateCountKnife()
    {
        if (_countKnife > 0)
        {
            // The icon at index _countKnife - 1 is the last unused one in the sorted list. It is
            // switched to the used sprite before the count drops.
            _listCountKnife[_countKnife - 1].GetComponent<Image>().sprite = ActiveItemKnife;
            _listCountKnife[_countKnife - 1].GetComponent<IconKnifeUi>().SetAnimatorPlay();
        }

        // The decrement happens even when the count is already zero, so _countKnife can go
        // negative. StageFinish treats any value at or below zero as finished.
        _countKnife--;

        if (ModeMulltil)
        {
            // The two-player turn icons are also used up from the end. CountKnifeTurn drops in
            // step with them.
            _listCountKnifePvp[CountKnifeTurn - 1].GetComponent<Image>().sprite = ActiveItemKnife;
            CountKnifeTurn--;
        }
    }

    public void StageFinish()
    {
        // Nothing happens until every knife is used, and a second call is ignored once IsPlaying
        // has been cleared.
        if (_countKnife <= 0)
        {
            if (!IsPlaying)
            {
                return;
            }

            if (!_dataMonster.IsBoss)
            {
                // Normal mode picks the break effect by progress band. For example,
                // CountStageFinish 45 falls in the "< 60" band and spawns FxWood7. From 100
                // onwards it uses EffectHitBreak.
                if (ModeNormal)
                {
                    if (CountStageFinish < 20)
                    {
                        PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool.FxWood5, MonsterPossition.position,
                            Quaternion.identity);
                    }
                    else if (CountStageFinish < 40)
                    {
                        PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool.FxWood6, MonsterPossition.position,
                            Quaternion.identity);
                    }
                    else if (CountStageFinish < 60)
                    {
                        PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool.FxWood7, MonsterPossition.position,
                            Quaternion.identity);
                    }
                    else if (CountStageFinish < 80)
                    {
                        PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool.FxWood8, MonsterPossition.position,
                            Quaternion.identity);
                    }
                    else if (CountStageFinish < 100)
                    {
                        PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool.FxWood9, MonsterPossition.position,
                            Quaternion.identity);
                    }
                    else
                    {
                        PrefabsPoolControl.SpawnPool.Spawn(EffectHitBreak, MonsterPossition.position,
                            Quaternion.identity);
                    }
                }
                else
                {
                    // Other modes pick the break effect from the chapter name. If the name matches
                    // none of the four chapters, no break effect spawns.
                    if (ChapName.Contains(Config.Fruits))
                    {
                        PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool.FxWood, MonsterPossition.position,
                            Quaternion.identity);
                    }
                    else if (ChapName.Contains(Config.Can))
                    {
                        PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool.FxWood2, MonsterPossition.position,
                            Quaternion.identity);
                    }
                    else if (ChapName.Contains(Config.Cake))
                    {
                        PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool.FxWood3, MonsterPossition.position,
                            Quaternion.identity);
                    }
                    else if (ChapName.Contains(Config.Rubber))
                    {
                        PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool.FxWood4, MonsterPossition.position,
                            Quaternion.identity);
                    }
                }
            }
            else
            {
                PrefabsPoolControl.SpawnPool.Spawn(EffectHitBreak, MonsterPossition.position,
                    Quaternion.identity);
            }

            // Every knife stuck in the target is detached and becomes a dynamic body. Its
            // colliders are disabled so the falling knives hit nothing.
            foreach (var t in KnifeList)
            {
                t.transform.parent = null;
                foreach (var item in t.GetComponents<BoxCollider2D>())
                {
                    item.enabled = false;
                }

                var rigidbodyKnife = t.GetComponent<Rigidbody2D>();
                rigidbodyKnife.isKinematic = false;
                rigidbodyKnife.freezeRotation = false;

                // Each knife is pushed outward from the monster's centre at a random speed from 13
                // to 18. Its spin direction depends on which side of x = 0 it sits.
                Vector2 forceDir = (t.transform.position - MonsterPossition.position).normalized;

                if (t.transform.position.x > 0)
                {
                    rigidbodyKnife.angularVelocity = 168f;
                }
                else
                {
                    rigidbodyKnife.angularVelocity = -168f;
                }
                rigidbodyKnife.velocity = forceDir * Random.Range(13f, 18f);
                rigidbodyKnife.gravityScale = 3.7f;
                // A random z offset between -4 and 4 spreads the falling knives in depth.
                t.transform.position = new Vector3(t.transform.position.x, t.transform.position.y,
                    Random.Range(-4f, 4f));
            }

            // Clearing the list means the next stage starts with no stuck knives.
            KnifeList.Clear();
            SoundController.StopBackgroundSound();
            if (!_dataMonster.IsBoss)
            {
                SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Broken_Woodblock, 1f);
            }
            else
            {
                SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Boss_defeated, 1f);
            }

            // The monster is returned to its pool here. RepeatStage and LoadStage each spawn the
            // next one.
            PrefabsPoolControl.SpawnPool.Despawn(MonsterPossition);
            if (_isRepeatStage)
            {
                StartCoroutine(RepeatStage());
            }
            else
            {
                // StartCoroutine runs NextStage up to its first wait right away, so IsPlaying is
                // already false and CurrentLevel already raised when the unlock checks below run.
                // The knife ids these checks queue in ListEquipIdKnife are in place before
                // NextStage reads the list one second later.
                StartCoroutine(NextStage());
                // Shop entries 7 and 8 unlock as soon as the coin balance reaches their listed
                // number. Each unlock is saved straight away.
                if (LoadDataPlayer.PlayerData.Coin >= DataShop.DataShop[7].Number &&
                    !LoadDataPlayer.PlayerData.DataKnifeShop[7].IsKnifeOpen)
                {
                    ListEquipIdKnife.Add(7);
                    LoadDataPlayer.PlayerData.DataKnifeShop[7].IsKnifeOpen = true;
                    LoadDataPlayer.SaveDataPlayer();
                }

                if (LoadDataPlayer.PlayerData.Coin >= DataShop.DataShop[8].Number &&
                    !LoadDataPlayer.PlayerData.DataKnifeShop[8].IsKnifeOpen)
                {
                    ListEquipIdKnife.Add(8);
                    LoadDataPlayer.PlayerData.DataKnifeShop[8].IsKnifeOpen = true;
                    LoadDataPlayer.SaveDataPlayer();
                }

                // Outside two-player mode, beating a boss queues its knife for the equip panel
                // only if that knife is not already open. Its open flag is not changed here.
                if (!ModeMulltil && _dataMonster.IsBoss)
                {
                    if (!LoadDataPlayer.PlayerData.DataKnifeShop[_dataMonster.IdKnifeActive].IsKnifeOpen)
                        ListEquipIdKnife.Add(_dataMonster.IdKnifeActive);
                }

                LoadDataPlayer.SaveDataPlayer();
            }

            // The event name is "StateComplete", with a parameter named "State" that is set to
            // "StateComplete" here and "StateFail" in StageFail.
            Firebase.Analytics.FirebaseAnalytics.LogEvent("StateComplete", "State", "StateComplete");
        }
    }

    public void AdsPlayGameContinue()
    {
        // IsPlaying must be set before SpawnKnife is called, because SpawnKnife returns early
        // while it is false.
        IsPlaying = true;
        CanvasController.Ins.PanelContinue.gameObject.SetActive(false);
        SpawnKnife();
    }

    public void StageFail()
    {
        // This cancels any pending Invoke of RunCountTimePlay, so play time stops counting while
        // the continue or result panels show.
        CancelInvoke("RunCountTimePlay");
        StartCoroutine(ShowPanelContinue());
        // Knife hits, finished stages and the coin balance are each sent to their own leaderboard
        // id.
        GooglePlayServicesScript.OnAddScoreToLeaderBoard("LEADERBOARD_ID_KNIFE_HIT", CountKnifeHit);
        GooglePlayServicesScript.OnAddScoreToLeaderBoard("LEADERBOARD_ID_STAGE", CountStageFinish);
        GooglePlayServicesScript.OnAddScoreToLeaderBoard("LEADERBOARD_ID_COIN", LoadDataPlayer.PlayerData.Coin);
        Firebase.Analytics.FirebaseAnalytics.LogEvent("StateComplete", "State", "StateFail");
    }

    private IEnumerator NextStage()
    {
        // IsPlaying is cleared before the wait, which stops knife spawning during the transition.
        IsPlaying = false;
        CurrentLevel += 1;

        yield return new WaitForSeconds(1f);
        // The stage is complete once CurrentLevel reaches CountLevel. For example, with CountLevel
        // 5, finishing level index 4 raises CurrentLevel to 5, which moves to the next stage at
        // level 0.
        if (CurrentLevel >= CountLevel)
        {
            CurrentStage += 1;
            CurrentLevel = 0;
            if (ModeChallenges)
            {
                Challenges += 1;
                // Challenge progress is saved into the field that matches the chapter name. The
                // coroutine then shows the result panels and ends without loading another stage.
                if (ChapName.Contains(Config.Fruits))
                {
                    LoadDataPlayer.PlayerData.ChapFruits = Challenges;
                }
                else if (ChapName.Contains(Config.Can))
                {
                    LoadDataPlayer.PlayerData.ChapCan = Challenges;
                }
                else if (ChapName.Contains(Config.Cake))
                {
                    LoadDataPlayer.PlayerData.ChapCake = Challenges;
                }
                else if (ChapName.Contains(Config.Rubber))
                {
                    LoadDataPlayer.PlayerData.ChapRubber = Challenges;
                }

                LoadDataPlayer.SaveDataPlayer();
                if (ListEquipIdKnife.Count > 0)
                {
                    CanvasController.Ins.PanelEquipKnife.gameObject.SetActive(true);
                    SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Unclock_Knife, 1f);
                }

                CanvasController.Ins.PanelDoneChallengs.gameObject.SetActive(true);
                yield break;
            }

            // A completed stage ending on a boss in normal mode shows the defeat panel. The panel
            // plays its animation once on track 0, and the coroutine ends without calling
            // LoadStage.
            if (ModeNormal&& _dataMonster.IsBoss)
            {
                CanvasController.Ins.PanelDefeatBoss.gameObject.SetActive(true);
                var skeletonGraphic = CanvasController.Ins.PanelDefeatBoss.GetComponent<PanelDefeatBossController>()
                    .SkeletonGraphic;
                skeletonGraphic.Skeleton.SetSkin(BossDefeat);
                skeletonGraphic.AnimationState.ClearTrack(0);
                skeletonGraphic.AnimationState.SetAnimation(0, Config.Animation2, false);
                if (Random.Range(0, 100) < LoadDataPlayer.PlayerData.PercentDoubleXp)
                {
                    yield return new WaitForSeconds(1.3f);
                }
              yield break;
            }
        }

        // Reached for any level that is not a stage's last one, and for completed stages that
        // neither branch above ends, such as in two-player mode or in normal mode without a boss.
        LoadStage();
    }

    private IEnumerator RepeatStage()
    {
        IsPlaying = false;
        // DOKill stops any tween still running on this transform, so the new scale-up from zero is
        // not fought by an older one.
        MonsterPossition.DOKill(false);
        MonsterPossition.localScale = Vector3.zero;
        MonsterPossition.DOScale(Vector3.one, 0.3f).SetAutoKill(true);
        // The knife spawns at 1.3 seconds, which is after IsPlaying is set true at the 1-second
        // mark below. Because of that timing, the SpawnKnife guard passes.
        Invoke("SpawnKnife", 1.3f);
        yield return new WaitForSeconds(1f);
        CountLevel = _listSelect[CurrentStage].DataInfors.Count;
        _dataMonster = _listSelect[CurrentStage].DataInfors[CurrentLevel];
        // CountStageFinish counts levels across stages from 1. For example, CurrentLevel 2,
        // CurrentStage 1 and CountLevel 5 gives 3 + 5 = 8.
        CountStageFinish = (CurrentLevel + 1) + (CurrentStage * CountLevel);
        // All three pools are emptied so that LoadInfoStage can respawn the knife icons from
        // scratch.
        PrefabsPoolControl.SpawnPool.DespawnAll();
        PoolManager.Pools[Config.PoolUi].DespawnAll();
        PoolManager.Pools[Config.PoolUiPvp].DespawnAll();
        IsPlaying = true;
        string mechanic = "S5H3";
        _dataMonster.CountKnife = 1;
        _dataMonster.TypeObs = 0;
        CanvasController.Ins.GameScence.GetComponent<GameScenceController>().TextMechanic.text =
            "mechanic: " + mechanic;
        CanvasController.Ins.GameScence.GetComponent<GameScenceController>().TextTypeObs.text =
            "________: h" + _dataMonster.TypeObs;
        CanvasController.Ins.GameScence.GetComponent<GameScenceController>().TextKnife.text =
            "sumKnife: " + _dataMonster.CountKnife;
        // The first repeat spawns one monster prefab and keeps _isRepeatStage set, so the next
        // StageFinish repeats again. Any other _repeatStage value spawns the other prefab and
        // clears the flag, so the following finish goes to NextStage.
        if (_repeatStage == 1)
        {
            MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._47Monster_Gosht_2,
                MonsterPossition.position, Quaternion.identity);
            _repeatStage = 2;
            _isRepeatStage = true;
        }
        else
        {
            MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._48Monster_Gosht_3,
                MonsterPossition.position, Quaternion.identity);
            _repeatStage = 3;
            _isRepeatStage = false;
        }

        _hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_Turthorn;
        _dataMonster.IdKnifeActive = 227;
        MonsterPossition.GetComponent<MonsterController>().InitData(mechanic, _dataMonster.TypeObs);
        PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool.FxBgNormal, SpawnKnifePoss.position,
            Quaternion.identity);
        LoadInfoStage();
        // This overwrites the stage text that LoadInfoStage has just set, so it must stay after
        // that call.
        CanvasController.Ins.GameScence.GetComponent<GameScenceController>().TextCurrentStage.text =
            "Boss: " + DataShop.DataShop[_dataMonster.IdKnifeActive].NameBoss;
    }

    private IEnumerator ShowPanelContinue()
    {
        // Play stops at once, and the outcome is decided after a one-second pause.
        IsPlaying = false;
        yield return new WaitForSeconds(1f);
        if (!ModeMulltil)
        {
            if (CanvasController.Ins.IsTest)
            {
                CanvasController.Ins.PanelContinue.gameObject.SetActive(true);
            }
            else
            {
                // Random.Range with int bounds returns a value from 0 to 99. A percentage p
                // therefore passes about p times in 100; for example, 30 passes for rolls 0 to 29.
                // A second chance shows its panel for 3 seconds and then resumes play without
                // asking.
                if (Random.Range(0, 100) < LoadDataPlayer.PlayerData.PercentSecondChance && CountSecondChange > 0)
                {
                    CanvasController.Ins.PanelDesPowerUp.gameObject.SetActive(true);
                    CanvasController.Ins.PanelDesPowerUp.GetComponent<PanelDesPowerUp>().InitSecondChange();
                    yield return new WaitForSeconds(3f);
                    CanvasController.Ins.PanelDesPowerUp.gameObject.SetActive(false);
                    AdsPlayGameContinue();
                    CountSecondChange--;
                }
                else if (API.Instance.Unity.IsVideoAvailable() && CountContinue > 0)
                {
                    CountContinue--;
                    CanvasController.Ins.PanelContinue.gameObject.SetActive(true);
                }
                else if (Random.Range(0, 100) < LoadDataPlayer.PlayerData.PercentExtraContinued &&
                         CountExTraContinue > 0 &&
                         API.Instance.Unity.IsVideoAvailable())
                {
                    CanvasController.Ins.PanelDesPowerUp.gameObject.SetActive(true);
                    CanvasController.Ins.PanelDesPowerUp.GetComponent<PanelDesPowerUp>().InitExtraContinue();
                    yield return new WaitForSeconds(3f);
                    CanvasController.Ins.PanelDesPowerUp.gameObject.SetActive(false);
                    CanvasController.Ins.PanelContinue.gameObject.SetActive(true);
                    CountExTraContinue--;
                }
                else
                {
                    // With no continue left, the run ends. A full-screen ad is shown on every
                    // third ending or once TimePlay reaches 15. In that case the result panel
                    // opens in the ad's callback, and both counters reset.
                    PrefabsPoolControl.SpawnPool.DespawnAll();
                    CountPlay++;
                    if (CountPlay >= 3 || TimePlay >= 15)
                    {
                        API.Instance.ShowFull(() =>
                        {
                            CanvasController.Ins.PanelDone.gameObject.SetActive(true);
                            SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.End_game_hien_score,
                                1);
                        });
                        CountPlay = 0;
                        TimePlay = 0;
                    }
                    else
                    {
                        CanvasController.Ins.PanelDone.gameObject.SetActive(true);
                        SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.End_game_hien_score, 1);
                    }
                }

                // Records update on every outcome in this non-test branch, including the ones that
                // offer a continue. A record is only raised, never lowered.
                if (ModeNormal)
                {
                    if (LoadDataPlayer.PlayerData.HighState < CountStageFinish)
                    {
                        LoadDataPlayer.PlayerData.HighState = CountStageFinish;
                    }

                    if (LoadDataPlayer.PlayerData.HighScore < CountKnifeHit)
                    {
                        LoadDataPlayer.PlayerData.HighScore = CountKnifeHit;
                    }

                    LoadDataPlayer.SaveDataPlayer();
                }
            }
        }
        else
        {
            // In two-player mode, AiComputer picks which result panel opens. The check on the
            // other panel stops both results from showing at once.
            if (AiComputer)
            {
                if (!CanvasController.Ins.PanelPvpLose.gameObject.activeInHierarchy)
                {
                    CanvasController.Ins.PanelPvpWin.gameObject.SetActive(true);
                }
            }
            else
            {
                if (!CanvasController.Ins.PanelPvpWin.gameObject.activeInHierarchy)
                {
                    CanvasController.Ins.PanelPvpLose.gameObject.SetActive(true);
                }
            }
        }
    }

    public Sprite SpriteObs()
    {
        // IdKnifeActive doubles as an index into ListSprite, so ListSprite must have an entry at
        // that id.
        return ListSprite[_dataMonster.IdKnifeActive];
    }

    public void SetCountKnifeTurnMulti()
    {
        Turn++;
        // With fewer than 3 knives, every turn gets a single knife.
        if (_countKnife < 3)
        {
            CountKnifeTurn = 1;
        }
        else
        {
            if (Turn == 2)
            {
                // Later turns take a growing share of the knives left after holding two back. For
                // 10 knives that is ceil(8 / 3) = 3 on turn 2, ceil(8 / 2) = 4 on turn 3, 8 on
                // turn 4 and 1 from turn 5 on. A Turn value below 2 matches no branch and keeps
                // the previous count.
                CountKnifeTurn = (int) Math.Ceiling((_countKnife - 2) / 3f);
            }

            else if (Turn == 3)
            {
                CountKnifeTurn = (int) Math.Ceiling((_countKnife - 2) / 2f);
            }
            else if (Turn == 4)
            {
                CountKnifeTurn = (_countKnife - 2);
            }
            else if (Turn >= 5)
            {
                CountKnifeTurn = 1;
            }
        }

        // The previous turn's icons go back to the pool before the new set is spawned and sorted,
        // in the same way as in LoadInfoStage.
        PoolManager.Pools[Config.PoolUiPvp].DespawnAll();
        var gameScenePvpController = CanvasController.Ins.GameScencePvp.GetComponent<GameScencePvpController>();
        _listCountKnifePvp.Clear();
        for (var i = 0; i < CountKnifeTurn; i++)
        {
            var itemKnife =
                PoolManager.Pools[Config.PoolUiPvp].Spawn(LoadRefPrefaps.Ins.PrefabsPool.ItemPvp,
                    CanvasController.Ins.transform);
            _listCountKnifePvp.Add(itemKnife);
        }

        _listCountKnifePvp = _listCountKnifePvp.OrderBy(n => n.gameObject.name).ToList();
        if (AiComputer)
        {
            foreach (var t in _listCountKnifePvp)
            {
                t.SetParent(gameScenePvpController.Pvp2);
                t.localScale = Vector3.one;
            }

            gameScenePvpController.ImgUserName1.GetComponent<Image>().color = Color.grey;
            gameScenePvpController.ImgUserName2.GetComponent<Image>().color = Color.white;
        }
        else
        {
            foreach (var t in _listCountKnifePvp)
            {
                t.SetParent(gameScenePvpController.Pvp1);
                t.localScale = Vector3.one;
            }

            gameScenePvpController.ImgUserName1.GetComponent<Image>().color = Color.white;
            gameScenePvpController.ImgUserName2.GetComponent<Image>().color = Color.grey;
        }
    }

    public void GetSoundHit()
    {
        // Two-player and challenge modes use a wood hit sound for normal targets. Bosses get a hit
        // sound chosen by chapter name, and Hit_Rubber is the fallback for any name that matches
        // none of the four chapters.
        if (ModeMulltil || ModeChallenges)
        {
            if (!_dataMonster.IsBoss)
            {
                SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Hit_Wood, 1f);
            }
            else
            {
                if (ChapName.Contains(Config.Fruits))
                {
                    SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Hit_Fruits, 1f);
                }
                else if (ChapName.Contains(Config.Can))
                {
                    SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Hit_Can, 1f);
                }
                else if (ChapName.Contains(Config.Cake))
                {
                    SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Hit_Cake, 1f);
                }
                else if (ChapName.Contains(Config.Rubber))
                {
                    SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Hit_Rubber, 1f);
                }
                else
                {
                    SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Hit_Rubber, 1f);
                }
            }

            return;
        }

        // Other modes play the stored _hitAudioClip, which RepeatStage sets.
        SoundController.PlaySoundEffect(_hitAudioClip, 1f);
    }
}
