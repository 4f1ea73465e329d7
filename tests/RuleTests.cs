// The rules and error paths the jobs rest on, each on a path the job tests do not take.
// Stages are cleared through the public calls a knife makes when it sticks (UpdateCountKnife, then
// StageFinish) and failed by TestGame's aimed throws; the rest through buttons.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test opens its own TestGame with a using declaration and disposes it at the end; the static
/// helpers below reach the live game through TestGame's static Player, Game and Canvas, so they
/// only make sense inside such a block.
/// </summary>
public class RuleTests
{
    /// <summary>
    /// Re-read on every access rather than cached, so it always follows whatever TestGame.Player
    /// holds at that moment, for instance after game.Restart.
    /// </summary>
    private static PlayerData Player => TestGame.Player;
    /// <summary>
    /// The single-player scene's controller, also looked up on every access; the versus scene has
    /// its own controller, which the versus tests fetch separately.
    /// </summary>
    private static GameScenceController Hud => TestGame.Canvas.GameScence.GetComponent<GameScenceController>();

    /// <summary>
    /// Counts direct children whose own activeSelf is true and ignores inactive ones: a holder of
    /// 12 children with 3 switched off gives 9. The tests read knives left and turn budgets off the
    /// HUD this way.
    /// </summary>
    private static int Icons(Transform holder) => holder.Cast<Transform>().Count(t => t.gameObject.activeSelf);

    /// <summary>Every knife of the stage thrown and stuck; then the next stage (or panel) comes.</summary>
    private static void ClearStage(TestGame game)
    {
        // The loop start is evaluated once, before the first call, so UpdateCountKnife runs
        // exactly as many times as there were active knife icons at the start.
        for (var i = Icons(Hud.LeftHandleKnife); i > 0; i--) TestGame.Game.UpdateCountKnife();
        // StageFinish comes after the last stuck knife, and IsPlaying must already be false before
        // any simulated time passes.
        TestGame.Game.StageFinish();
        Assert.False(TestGame.Game.IsPlaying);
        // Gives 1.2 s of simulated time for the next stage or panel to appear; callers expecting a
        // panel wait longer.
        game.Do("wait 1.2");
    }

    /// <summary>A normal game jumped to a stage, as the next-stage step loads it.</summary>
    private static void LoadStage(TestGame game, int zone, int level)
    {
        // Zone and level are both zero-based, with five levels per zone: zone 0, level 2 is STAGE
        // 3, and zone 1, level 4 is stage 10 (1 × 5 + 4 + 1).
        TestGame.Game.CurrentStage = zone;
        TestGame.Game.CurrentLevel = level;
        // Called straight on the running game; the 2.5 s wait lets the stage build its HUD before
        // anything reads it.
        TestGame.Game.LoadStage();
        game.Do("wait 2.5");
    }

    [Fact]
    public void StageTable_KnifeCountsAndBossTiers()
    {
        using var game = new TestGame(131); // draws an easy, a medium and a hard boss
        // The game is started from the home screen first, and each LoadStage below then switches
        // stages inside that running game.
        game.Do("click HomeScence ButtonPlay", "wait 1");

        // Stage 3 always has ten knives, no boss.
        LoadStage(game, 0, 2);
        // The label and the number of active icons must agree with each other as well as with the
        // stage.
        Assert.Equal(("STAGE 3", "sumKnife: 10", 10), (Hud.TextCurrentStage.text, Hud.TextKnife.text, Icons(Hud.LeftHandleKnife)));
        // The boss fight sound is what tells a boss stage apart in the log, so its absence marks a
        // plain stage.
        Assert.DoesNotContain("boss_fight1", TestGame.Logged);

        // Stage 10, an easy mechanic: 12 knives, 10 XP, MadBug or KumbaHumba.
        LoadStage(game, 1, 4);
        Assert.Equal("mechanic: S10E1", Hud.TextMechanic.text);
        Assert.Equal(("sumKnife: 12", 12, 10), (Hud.TextKnife.text, Icons(Hud.LeftHandleKnife), TestGame.Game.ExpBoss));
        // The seeded game picks one of two easy bosses, so either name is accepted.
        Assert.Contains(Hud.TextCurrentStage.text, new[] { "Boss: MadBug", "Boss: KumbaHumba" });
        Assert.Contains("[sound] boss_fight1", TestGame.Logged);

        // Stage 15, M2: 9 knives with obstacles of type 8, 30 XP, VolloGol.
        LoadStage(game, 2, 4);
        Assert.Equal(("mechanic: S15M2", "________: h8", "sumKnife: 9"), (Hud.TextMechanic.text, Hud.TextTypeObs.text, Hud.TextKnife.text));
        Assert.Equal((30, "Boss: VolloGol"), (TestGame.Game.ExpBoss, Hud.TextCurrentStage.text));

        // Stage 100 wraps to 0: a hard boss fight (50 XP, 15 knives for H1) on stage 10's H1 boss.
        LoadStage(game, 19, 4);
        // Zone 19, level 4 is 19 × 5 + 4 + 1 = 100, kept as CountStageFinish, while the mechanic
        // and boss repeat those of stage 10.
        Assert.Equal(100, TestGame.Game.CountStageFinish);
        Assert.Equal(("mechanic: S10H1", "sumKnife: 15", 50), (Hud.TextMechanic.text, Hud.TextKnife.text, TestGame.Game.ExpBoss));
        Assert.Equal("Boss: Vegettien", Hud.TextCurrentStage.text);
    }

    /// <summary>
    /// Each row gives the chapter stored in ChapFruits and the expected knife icons; the stage in
    /// each row comment is 3 × chapter + 1, e.g. chapter 14 is stage 43.
    /// </summary>
    [Theory]
    [InlineData(6, 7)] // stage 19: no bonus
    [InlineData(7, 9)] // stage 22: 8 +1
    [InlineData(14, 13)] // stage 43: 10 +2 +1
    [InlineData(20, 10)] // stage 61: 6 +3 +1
    [InlineData(27, 13)] // stage 82: 8 +4 +1
    [InlineData(34, 16)] // stage 103: 10 +5 +1
    public void ChallengeBonus_AddsKnivesPastStage20(int chapter, int knives)
    {
        using var game = new TestGame(1);
        // With no video ready, the failed run below ends on PanelDone, whose restart button the
        // second pass needs.
        TestAds.VideosReady = false;
        Player.ChapFruits = chapter;
        game.Do("click HomeScence ButtonChallenges", "click PanelSellectChap ButtonFruits", "wait 0.5");
        // The title shows ChapFruits + 1: chapter 6 reads as "Fruits Challenges 7".
        Assert.Equal("Fruits Challenges " + (chapter + 1), Hud.TextCurrentStage.text);
        Assert.Equal(knives, Icons(Hud.LeftHandleKnife));

        // Played again, the stage has the same count: the bonus is not stored in the stage data.
        game.FailStage();
        // Restart goes back to chapter selection, so the same button reloads the same chapter.
        game.Do("click PanelDone ButtonRestart", "click PanelSellectChap ButtonFruits", "wait 0.5");
        Assert.Equal(knives, Icons(Hud.LeftHandleKnife));
    }

    [Fact]
    public void VersusTurnBudgets_ShrinkWithTheKnivesLeft()
    {
        using var game = new TestGame(1);
        // The versus scene is switched on by hand, because MultiGame is called directly rather
        // than through the menu buttons.
        TestGame.Canvas.GameScencePvp.gameObject.SetActive(true);
        TestGame.Game.MultiGame();
        var pvp = TestGame.Canvas.GameScencePvp.GetComponent<GameScencePvpController>();
        // Both controllers sit on the same object; the match's twelve-knife pool is read from the
        // GameScenceController part.
        var hud = TestGame.Canvas.GameScencePvp.GetComponent<GameScenceController>();
        Assert.Equal(12, Icons(hud.LeftHandleKnife));

        var budgets = new System.Collections.Generic.List<int>();
        // left tracks the shared pool, and each pass spends one player's whole turn budget.
        for (var left = 12; left > 0;)
        {
            budgets.Add(TestGame.Game.CountKnifeTurn);
            // The thrower's own icons must match CountKnifeTurn: Pvp2 while AiComputer is set,
            // Pvp1 otherwise.
            Assert.Equal(TestGame.Game.CountKnifeTurn, Icons(TestGame.Game.AiComputer ? pvp.Pvp2 : pvp.Pvp1));
            for (var i = TestGame.Game.CountKnifeTurn; i > 0; i--, left--) TestGame.Game.UpdateCountKnife();
            TestGame.Game.AiComputer = !TestGame.Game.AiComputer;
            // Turns alternate, and SetCountKnifeTurnMulti then sets the next player's budget.
            TestGame.Game.SetCountKnifeTurnMulti();
        }
        // 3 + 3 + 2 + 2 + 1 + 1 = 12, so the loop ends exactly when the pool is empty.
        Assert.Equal(new[] { 3, 3, 2, 2, 1, 1 }, budgets);
    }

    [Fact]
    public void StageFinish_QueuesOnlyKnivesStillLocked()
    {
        using var game = new TestGame(1);
        Player.Coin = 600; // enough for knife 7 (500), not 8 (1000)
        // Ids 200 to 244 are set open before play, so by the rule under test none of them may be
        // queued.
        for (var id = 200; id < 245; id++) Player.DataKnifeShop[id].IsKnifeOpen = true;
        game.Do("click HomeScence ButtonPlay", "wait 1");
        ClearStage(game);
        // ListEquipIdKnife holds the knives queued by the result.
        Assert.Equal(new[] { 7 }, TestGame.Game.ListEquipIdKnife);
        // The saved player data is read back as JSON from PlayerPrefs: knife 7 is stored open,
        // while knife 8, costing more than the 600 coins, stays locked.
        var saved = JsonUtility.FromJson<PlayerData>(PlayerPrefs.GetString(Config.PlayerData)).DataKnifeShop;
        Assert.Equal((true, false), (saved[7].IsKnifeOpen, saved[8].IsKnifeOpen));

        // Knife 7 is not queued twice, nor a boss knife already owned.
        LoadStage(game, 1, 4);
        // A boss stage, so the second clear checks that neither knife 7 nor the boss's knife is
        // added again.
        Assert.StartsWith("Boss: ", Hud.TextCurrentStage.text);
        ClearStage(game);
        Assert.Equal(new[] { 7 }, TestGame.Game.ListEquipIdKnife);
    }

    [Fact]
    public void ContinueOffers_SecondChanceThenVideoThenExtraThenResult()
    {
        using var game = new TestGame(1);
        Player.PercentSecondChance = 100;
        // Both chances at 100 make every offer certain, so only their order is being checked.
        Player.PercentExtraContinued = 100;
        var perk = TestGame.Canvas.PanelDesPowerUp.GetComponent<PanelDesPowerUp>();
        game.Do("click HomeScence ButtonPlay", "wait 1");

        game.FailStage();
        Assert.Equal("SECOND CHANCE", perk.TextDes.text);
        // While the perk text is up there is no continue panel; after three seconds the perk panel
        // closes and play resumes on its own.
        Assert.False(TestGame.Active("PanelContinue"));
        game.Do("wait 3");
        Assert.False(TestGame.Active("PanelDesPowerUp"));
        Assert.True(TestGame.Game.IsPlaying);

        // Then the video continue (job 5), spent here.
        game.FailStage();
        game.Do("click PanelContinue ButtonContinue");

        game.FailStage();
        Assert.Equal("EXTRA CONTINUED", perk.TextDes.text);
        Assert.False(TestGame.Active("PanelContinue"));
        // Extra continue still needs PanelContinue's button, once the perk panel has closed.
        game.Do("wait 3", "click PanelContinue ButtonContinue");
        Assert.True(TestGame.Game.IsPlaying);

        // Every offer spent: the result, with an interstitial on every third loss.
        Player.PercentSecondChance = 0;
        // Engine.Log is cleared before each loss, so the interstitial check sees only that loss;
        // it must appear on the third alone.
        for (var loss = 1; loss <= 3; loss++)
        {
            Engine.Log.Clear();
            game.FailStage();
            Assert.True(TestGame.Active("PanelDone"));
            Assert.False(TestGame.Active("PanelContinue"));
            Assert.Equal(loss == 3, TestGame.Logged.Contains("[ads] AdMob interstitial"));
            game.Do("click PanelDone ButtonRestart", "wait 0.5");
            // Cleared again after each restart, so no video continue is offered on the next loss.
            TestAds.VideosReady = false;
        }
        // CountPlay is back at 0 after the third loss's interstitial.
        Assert.Equal(0, TestGame.Game.CountPlay);
    }

    [Fact]
    public void CheckEquipKnife_UnlocksOneKnifePerResult()
    {
        using var game = new TestGame(1);
        TestAds.VideosReady = false;
        Player.DataKnifeShop[1].Count = 2; // the third game unlocks knife 1 (3 games)
        Player.DataKnifeShop[2].Count = 9; // and the tenth knife 2 (10 games), but not on the same result
        game.Do("click HomeScence ButtonPlay", "wait 0.5");
        game.FailStage();
        // The first result unlocks knife 1; knife 2 also reaches its tenth game on it but has to
        // wait for the next result.
        Assert.False(Player.DataKnifeShop[2].IsKnifeOpen);

        // The equip panel opened for knife 1 must be closed before the result panel can restart.
        game.Do("click PanelEquipKnife ButtonClose", "click PanelDone ButtonRestart", "wait 0.5");
        game.FailStage();
        Assert.True(Player.DataKnifeShop[2].IsKnifeOpen);
        // "show" returns a dump of the visible screen, which names knife_2's sprite on the unlock
        // image.
        Assert.Contains("ImgKnifeUnlock [knife_2]", game.Do("show"));
    }

    [Fact]
    public void ExpPowerUp_UpgradeStepsCapAndDoubleXp()
    {
        using var game = new TestGame(1);
        var panel = TestGame.Canvas.PanelDefeatBoss.GetComponent<PanelDefeatBossController>();
        game.Do("click HomeScence ButtonPlay", "wait 1");

        // Level 6 is second chance's first upgrade: +2 %, the next one five levels on.
        (Player.LevelPowerUp, Player.XpPowerUp, Player.PercentSecondChance) = (5, 95, 5);
        LoadStage(game, 1, 4);
        ClearStage(game);
        // The boss XP pushes XpPowerUp past 100, so one level is gained and 100 taken off: with 10
        // XP, 95 + 10 = 105 gives level 6 and 5 XP.
        Assert.Equal((6, 95f + TestGame.Game.ExpBoss - 100), (Player.LevelPowerUp, Player.XpPowerUp));
        // Second chance goes from 5 to 7, and its next upgrade level moves from 6 to 11.
        Assert.Equal((7, 11), (Player.PercentSecondChance, Player.LevelUpgradeSecondChance));
        game.Do("wait 1.5");
        Assert.True(panel.PanelUpgraded.activeSelf);
        Assert.StartsWith("+ 2% chance", panel.TextDesPowerUpgraded.text);
        // The upgrade panel must be closed with ButtonOk before the next stage comes.
        game.Do("click PanelDefeatBoss ButtonOk", "wait 2.5");

        // At 100 % the upgrade is not announced: the panel moves on by itself.
        (Player.LevelPowerUp, Player.XpPowerUp, Player.PercentSecondChance) = (10, 95, 98);
        LoadStage(game, 2, 4);
        ClearStage(game);
        // Level 10 plus a boss's XP reaches 11, the upgrade level set above, so second chance goes
        // from 98 to 100 and its next upgrade level to 16.
        Assert.Equal((11, 100, 16), (Player.LevelPowerUp, Player.PercentSecondChance, Player.LevelUpgradeSecondChance));
        game.Do("wait 2.5");
        Assert.False(TestGame.Active("PanelDefeatBoss"));
        // With no panel to close, the game goes on by itself to stage 16, the one after stage 15.
        Assert.Equal("STAGE 16", Hud.TextCurrentStage.text);

        // Double XP: the boss XP is given twice.
        (Player.XpPowerUp, Player.PercentDoubleXp) = (0, 100);
        LoadStage(game, 3, 4);
        ClearStage(game);
        game.Do("wait 2");
        Assert.True(panel.PanelDoubleXp.activeSelf);
        // Each level gained above 11 is counted back as 100 XP, so the sum equals twice ExpBoss
        // whether or not the doubled XP crossed 100.
        Assert.Equal(2f * TestGame.Game.ExpBoss, Player.XpPowerUp + 100 * (Player.LevelPowerUp - 11));
    }

    [Fact]
    public void ShopVideoKnife_NeedsEveryVideoAndAReadyOne()
    {
        using var game = new TestGame(1);
        var shop = TestGame.Canvas.ShopScence.GetComponent<ShopScenceController>();
        game.Do("click HomeScence ButtonShopKnife", "click 70 OnClick");
        var label = shop.ButtonUnlock.GetComponentInChildren<Text>();
        // Knife 70 is a video knife: the unlock button shows the video sprite and the three videos
        // still needed.
        Assert.Equal(("WatchVideoAds", "3"), (shop.ButtonUnlock.GetComponent<Image>().sprite.name, label.text));

        // Each press watches one video: two presses leave 1, and the third opens knife 70 and
        // equips it as IdKnife.
        game.Do("click ShopScence ButtonUnlockHandle", "click ShopScence ButtonUnlockHandle");
        Assert.Equal("1", label.text);
        Assert.False(Player.DataKnifeShop[70].IsKnifeOpen);
        game.Do("click ShopScence ButtonUnlockHandle");
        Assert.Equal((true, 70), (Player.DataKnifeShop[70].IsKnifeOpen, Player.IdKnife));

        // With no video ready the unlock button of a video knife cannot be pressed.
        TestAds.VideosReady = false;
        game.Do("click 71 OnClick");
        // Do returns a refusal string instead of clicking a button that is not interactable, so no
        // video is counted.
        Assert.Equal("refused: ButtonUnlock is not interactable", game.Do("click ShopScence ButtonUnlockHandle"));
        Assert.Equal(0, Player.DataKnifeShop[71].Count);
    }

    [Fact]
    public void Gift_CountdownEndsThenPerkAndVipAddTheirCoins()
    {
        using var game = new TestGame(1);
        // Set 14397 s in the past; against the four-hour wait that "3:59:59" implies, 3 s remain,
        // which the 3.1 s wait runs out.
        PlayerPrefs.SetString(Config.DateTimeGif, DateTime.Now.AddSeconds(-14397).ToString());
        // Restart so the stored gift time is read at launch.
        game.Restart();
        var gift = TestGame.Canvas.HomeScence.GetComponentInChildren<ButtonGiftController>();
        var text = TestGame.Canvas.PanelClampCoin.GetComponent<ClampCoinController>().TextCoin;
        Assert.Equal("Idle", gift.GetComponent<Animator>().CurrentState);
        game.Do("wait 3.1");
        Assert.Equal("Gift", gift.GetComponent<Animator>().CurrentState);
        Assert.False(gift.TextTime.gameObject.activeSelf);

        Player.PercentMoreCoinFreeGift = 100;
        PlayerPrefs.SetInt(Config.IsVipMember, 1);
        game.Do("click ButtonGift ButtonGift");
        // The first coin text carries the base gift amount after '+'.
        var first = int.Parse(text.text.Split('+')[1]);
        game.Do("wait 3");
        Assert.StartsWith("MORE COIN IN FREE GIFTS\n+", text.text);
        var more = int.Parse(text.text.Split('+')[1]);
        // The free-gift perk adds between 100 and 149 coins.
        Assert.InRange(more, 100, 149);
        game.Do("wait 3");
        Assert.Equal("VIP MEMBER X2 COIN\n+" + 2 * first, text.text);
        // Coin counts from zero here: first, plus the perk's amount, plus the VIP's 2 × first.
        Assert.Equal(3 * first + more, Player.Coin);
        game.Do("wait 3.1");
        // The countdown restarts after the coin panels and shows one second gone.
        Assert.Equal("3:59:59", gift.TextTime.text);
    }

    [Fact]
    public void PowerUpRoll_StopsAtAHundredPercent()
    {
        using var game = new TestGame(1);
        (Player.LevelPowerUp, Player.Coin) = (5, 310);
        (Player.PercentSecondChance, Player.PercentExtraContinued, Player.PercentMoreCoinFreeGift, Player.PercentDoubleXp) = (99, 99, 99, 99);
        // The upgrade spends all 310 coins, and after the 5 s roll exactly one of the four chances
        // is at 100 while the rest stay at 99.
        game.Do("click Bottom ButtonPowerUp", "click PanelPowerUp ButtonUpgrade", "wait 5");
        var percents = new[] { Player.PercentSecondChance, Player.PercentExtraContinued, Player.PercentMoreCoinFreeGift, Player.PercentDoubleXp };
        Assert.Equal(new[] { 99, 99, 99, 100 }, percents.OrderBy(p => p));
        Assert.Equal(0, Player.Coin);
        var panel = TestGame.Canvas.PanelPowerUp.GetComponent<PanelPowerUp>();
        // Which chance rose is not fixed, so the four labels are joined and searched for "100% ".
        Assert.Contains("100% ", string.Join("|", panel.TextPercentSecondChance.text, panel.TextPercentExtraContinued.text,
            panel.TextPercentMoreCoinFreeGift.text, panel.TextPercentDoubleXp.text));
    }

    [Fact]
    public void Store_UnpaidGrantsNothing_ApprovedRunsEachBranch()
    {
        using var game = new TestGame(1);
        var shop = TestGame.Canvas.ShopScence.GetComponent<ShopScenceController>();
        game.Do("click HomeScence ButtonShopKnife");
        // Each tuple is the pack button number, its product id and the first knife id it grants;
        // ids rise by three per pack, and pack 7 covers 418 to 427.
        var packs = new[] { (2, UnityIap.Pack2, 403), (3, UnityIap.Pack3, 406), (4, UnityIap.Pack4, 409), (5, UnityIap.Pack5, 412), (6, UnityIap.Pack6, 415), (7, UnityIap.Pack7, 418) };
        foreach (var (pack, product, first) in packs)
        {
            game.Do("click ShopScence ButtonPack" + pack);
            // The click only asks the store, which declines it as unpaid, and nothing is granted.
            Assert.Contains("[store] purchase of '" + product + "' declined: unpaid", TestGame.Logged);
            Assert.False(Player.DataKnifeShop[first].IsKnifeOpen);
            Assert.True(TestStore.Approve(product));
            Assert.True(Player.DataKnifeShop[first].IsKnifeOpen);
            // Once bought, the pack's entry at index pack − 1 has its Image disabled.
            Assert.False(shop.ListGroupKnifeShopPack[pack - 1].GetComponent<Image>().enabled);
        }
        Assert.All(Enumerable.Range(418, 10), id => Assert.True(Player.DataKnifeShop[id].IsKnifeOpen));

        var settings = TestGame.Canvas.SettingScence.GetComponent<SettingScenceController>();
        game.Do("click ShopScence ButtonBack", "click HomeScence ButtonSetting", "click SettingScence ButtonRemoveAds");
        Assert.Contains("[store] purchase of 'com.sk.no_ads' declined: unpaid", TestGame.Logged);
        Assert.True(TestStore.Approve(UnityIap.RemoveAdsKey));
        // Remove-ads stores No_Ads as 1 and disables its own button, while the one for continues
        // stays pressable.
        Assert.Equal((1, false, true), (PlayerPrefs.GetInt(Config.No_Ads, 0), settings.BtnRemoveAds.interactable, settings.BtnRemoveAdsContinue.interactable));
    }

    [Fact]
    public void Store_ApprovedVipIsRestoredAtTheNextLaunch()
    {
        using var game = new TestGame(1);
        // Approved before the restart, so the next launch must restore VIP: IsVipMember 1, knife
        // 428 open, and the last AdMob banner line reading hidden.
        Assert.True(TestStore.Approve(UnityIap.kProductIDSubscription));
        game.Restart();
        Assert.Equal((1, true), (PlayerPrefs.GetInt(Config.IsVipMember, 0), Player.DataKnifeShop[428].IsKnifeOpen));
        Assert.EndsWith("hidden", TestGame.Logged.Split('\n').Last(line => line.Contains("AdMob banner")));
    }

    [Fact]
    public void VersusTimerAndPause_LeavingLongerThanTheTurnLoses()
    {
        using var game = new TestGame(1);
        TestGame.Canvas.GameScencePvp.gameObject.SetActive(true);
        TestGame.Game.MultiGame();
        Assert.False(TestGame.Game.AiComputer);
        var timer = TestGame.Canvas.GameScencePvp.GetComponent<GameScencePvpController>();
        game.Do("wait 1.4");
        // "pause" takes the game away for the given seconds, and TimeTurn must drop by at least
        // that much.
        var left = timer.TimeTurn;
        game.Do("pause 0.2");
        Assert.False(TestGame.Active("PanelPvpLose"));
        Assert.True(timer.TimeTurn <= left - 0.2f); // the time away counts against the turn

        game.Do("wait 7");
        // About 8.6 s into the turn the line turns yellow, and about 12.6 s in it turns red with
        // ForCus shown.
        Assert.Equal(Color.yellow, timer.TimeLine.color);
        game.Do("wait 4");
        Assert.Equal(Color.red, timer.TimeLine.color);
        Assert.True(timer.ForCus.activeSelf);

        // About 15.6 s in, a 1 s pause loses the turn even though TimeTurn still reads above 0,
        // and the knife spawn point is hidden.
        game.Do("wait 3", "pause 1");
        Assert.True(timer.TimeTurn > 0);
        Assert.True(TestGame.Active("PanelPvpLose"));
        Assert.False(TestGame.Game.SpawnKnifePoss.gameObject.activeSelf);
    }

    [Fact]
    public void Settings_PersistAcrossARestart()
    {
        using var game = new TestGame(1);
        game.Do("click HomeScence ButtonSetting", "click SettingScence ButtonSound", "click SettingScence ButtonVibration",
            "click SettingScence ButtonLeftHand");
        // After a restart, the toggle states come from saved data, with music never touched.
        game.Restart();
        var settings = TestGame.Canvas.SettingScence.GetComponent<SettingScenceController>();
        game.Do("click HomeScence ButtonSetting");
        Assert.Equal(("Off", "Off", "On", "Off"), (settings.AniButtonSound.CurrentState, settings.AniButtonVibration.CurrentState,
            settings.AniButtonMusic.CurrentState, settings.AniBtnLeftHand.CurrentState));

        // Switched back on, vibration vibrates and sound plays again.
        Assert.Contains("[vibrate]", game.Do("click SettingScence ButtonVibration"));
        Assert.Contains("[sound] Button_click1", game.Do("click SettingScence ButtonSound"));
    }
}
