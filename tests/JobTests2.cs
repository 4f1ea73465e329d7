// Jobs 13-24 of JOBS.md: one short test each, driven as a player drives them (host commands, or
// the C# call a button makes), reading what the game shows and saves.
using System;
using System.Collections.Generic;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Playables;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class JobTests2
{
    /// <summary>
    /// Expression-bodied, so each use looks the component up on the current canvas rather than
    /// holding one from before a Restart.
    /// </summary>
    private static ShopScenceController Shop => TestGame.Canvas.ShopScence.GetComponent<ShopScenceController>();
    private static GameScenceController Hud => TestGame.Canvas.GameScence.GetComponent<GameScenceController>();

    /// <summary>From home: a failed game, skipped to the result panel.</summary>
    private static void LoseGame(TestGame game)
    {
        // Needs videos ready: the continue panel must open first, as the next assertion checks.
        game.Do("click HomeScence ButtonPlay");
        game.FailStage();
        Assert.True(TestGame.Active("PanelContinue"));
        // No thanks is hidden for the first 2 s after a fail (see Job05), hence the wait.
        game.Do("wait 2", "click PanelContinue ButtonNoThanksHandle");
        Assert.True(TestGame.Active("PanelDone"));
    }

    [Fact]
    public void Job13_KnifeShop()
    {
        using var game = new TestGame();
        var screen = game.Do("click HomeScence ButtonShopKnife", "show");
        // A fresh shop owns knife 0 (in use), knife 1 is locked, and coin knife 100 is locked.
        Assert.Contains("GroupKnifeShopNormal: 0=use 1=lock", screen);
        Assert.Contains("GroupKnifeShopCoin: 100=lock", screen);
        // Only one of the fifteen counted knives is owned on a fresh start.
        Assert.Contains("TextCountKnifeActive = 1/15", screen);

        // A priced knife shows its price; without coins the notice shows and nothing is bought.
        game.Do("click 100 OnClick", "click ShopScence ButtonUnlockHandle");
        Assert.Equal("NumberSellPoint", Shop.ButtonUnlock.GetComponent<Image>().sprite.name);
        Assert.Equal("250", Shop.ButtonUnlock.GetComponentInChildren<Text>().text);
        Assert.True(Shop.NotEnoughtCoin.activeSelf);
        Assert.False(TestGame.Player.DataKnifeShop[100].IsKnifeOpen);

        // Coins from the test panel's +1000, then the purchase equips it everywhere.
        game.Do("click PanelCheat SetActive true", "click PanelCheat ButtonFreeCoin", "click PanelCheat SetActive false",
            "click ShopScence ButtonUnlockHandle");
        // 1000 - 250 = 750 after buying knife 100, which is also equipped on home and marked in
        // use in the shop.
        Assert.Equal(750, TestGame.Player.Coin);
        Assert.Equal("750", Shop.TextCoin.text);
        Assert.Equal(100, TestGame.Player.IdKnife);
        Assert.Equal("knife_100", TestGame.Canvas.HomeScence.GetComponent<HomeScenceController>().ImgKnife.sprite.name);
        Assert.Contains("GroupKnifeShopCoin: 100=use", game.Do("show"));

        // A video knife unlocks by watching; an owned knife equips on a tap.
        game.Do("click 50 OnClick", "click ShopScence ButtonUnlockHandle");
        Assert.True(TestGame.Player.DataKnifeShop[50].IsKnifeOpen);
        game.Do("click 0 OnClick");
        Assert.Equal(0, TestGame.Player.IdKnife);
        // Owned knives are now 0, 100 and 50, so the count reads 3/15.
        Assert.Equal("3/15", Shop.TextCountKnifeActive.text);

        game.Do("click ShopScence ButtonBack");
        Assert.False(TestGame.Active("ShopScence"));
        Assert.True(TestGame.Active("HomeScence"));
        // The purchase and coins survive a restart without an explicit save.
        game.Restart();
        Assert.Equal(750, TestGame.Player.Coin);
        Assert.True(TestGame.Player.DataKnifeShop[100].IsKnifeOpen);
    }

    [Fact]
    public void Job14_UseAllKnives()
    {
        using var game = new TestGame();
        // Sixteen more owned knives, as buying them would leave it: the shop offers use-all.
        for (var id = 100; id < 116; id++) TestGame.Player.DataKnifeShop[id].IsKnifeOpen = true;
        game.Do("click HomeScence ButtonShopKnife", "click ShopScence ButtonUserAllKnife");
        // Use-all is saved as 1 under Config.UserAllKnife and its button animator goes to On.
        Assert.Equal(1, PlayerPrefs.GetInt(Config.UserAllKnife, 0));
        Assert.Equal("On", Shop.ButtonUserAll.GetComponent<Animator>().CurrentState);

        game.Do("click ShopScence ButtonBack", "click HomeScence ButtonPlay", "wait 1");
        // The owned looks: knife_0 plus knife_100 to knife_115, seventeen names in all.
        var owned = new[] { 0 }.Concat(Enumerable.Range(100, 16)).Select(id => "knife_" + id).ToList();
        var looks = new HashSet<string>();
        for (var i = 0; i < 6; i++)
        {
            // Single throws if there is no ready knife or more than one, so each step also checks
            // there is exactly one idle knife.
            var ready = Engine.AllObjects.Single(o => o.activeInHierarchy && o.GetComponent<KnifeController>() != null && o.CompareTag(Config.KnifeIdle));
            looks.Add(ready.GetComponent<SpriteRenderer>().sprite.name);
            // A tap throws the ready knife; 0.3 s lets the next one come in before it is read.
            game.Do("tap", "wait 0.3");
        }
        Assert.All(looks, look => Assert.Contains(look, owned));
        // Six knives from one set still pass if they repeat, but not if all six share one look.
        Assert.True(looks.Count > 1, "every knife took the same look: " + string.Join(", ", looks));
    }

    [Fact]
    public void Job15_Purchases()
    {
        using var game = new TestGame();
        // None of these purchases is approved, so each is declined as unpaid and nothing is
        // granted.
        game.Do("click HomeScence ButtonShopKnife", "click ShopScence ButtonPack1", "click ShopScence ButtonBack",
            "click HomeScence ButtonSetting", "click SettingScence ButtonRemoveAds", "click SettingScence ButtonRestore");
        Assert.Contains("[store] purchase of 'com.sk.pack1' declined: unpaid", TestGame.Logged);
        Assert.Contains("[store] purchase of 'com.sk.no_ads' declined: unpaid", TestGame.Logged);
        // Restore only logs that it is not supported here.
        Assert.Contains("RestorePurchases isn't supported on this platform.", TestGame.Logged);
        var settings = TestGame.Canvas.SettingScence.GetComponent<SettingScenceController>();
        Assert.False(TestGame.Player.DataKnifeShop[400].IsKnifeOpen);
        Assert.True(settings.BtnRemoveAds.interactable);
        Assert.Equal(0, PlayerPrefs.GetInt(Config.No_Ads, 0));

        // Approve completes Pack1: knives 400, 401 and 402 open, and the pack's shop image is
        // turned off.
        Assert.True(TestStore.Approve(UnityIap.Pack1));
        Assert.All(new[] { 400, 401, 402 }, id => Assert.True(TestGame.Player.DataKnifeShop[id].IsKnifeOpen));
        Assert.False(Shop.ListGroupKnifeShopPack[0].GetComponent<Image>().enabled);

        // Approving ad removal disables both remove-ads buttons and hides the banner.
        Assert.True(TestStore.Approve(UnityIap.RemoveAdsAndContinueKey));
        Assert.False(settings.BtnRemoveAds.interactable);
        Assert.False(settings.BtnRemoveAdsContinue.interactable);
        Assert.Contains("[ads] AdMob banner 'banner' hidden", TestGame.Logged);

        // The subscription saves VIP as 1, swaps the home VIP button and the VIP panel's start
        // image, and opens knife 428.
        Assert.True(TestStore.Approve(UnityIap.kProductIDSubscription));
        Assert.Equal(1, PlayerPrefs.GetInt(Config.IsVipMember, 0));
        var vipButton = TestGame.Canvas.HomeScence.GetComponent<HomeScenceController>().BtnVip.GetComponent<Image>();
        Assert.Equal("SpriteVipActive", vipButton.sprite.name);
        Assert.Equal("Sprite3daysTrail", TestGame.Canvas.PanelVipMember.GetComponent<PanelVipMember>().ImageButtonStart.sprite.name);
        Assert.True(TestGame.Player.DataKnifeShop[428].IsKnifeOpen);
    }

    [Fact]
    public void Job16_Settings()
    {
        using var game = new TestGame();
        game.Do("click HomeScence ButtonSetting");
        var settings = TestGame.Canvas.SettingScence.GetComponent<SettingScenceController>();
        // Sound starts in the On state.
        Assert.Equal("On", settings.AniButtonSound.CurrentState);
        game.Do("click SettingScence ButtonSound", "click SettingScence ButtonMusic", "click SettingScence ButtonVibration",
            "click SettingScence ButtonLeftHand");
        // Each toggle saves its key as 1 after a single click from the default.
        foreach (var key in new[] { Config.SoundKey, Config.MusicKey, Config.VibrateKey, Config.LeftHandKey })
        {
            Assert.Equal(1, PlayerPrefs.GetInt(key, 0));
        }
        // The left-hand toggle shows Off after being switched, and the looping music source has
        // stopped.
        Assert.Equal("Off", settings.AniBtnLeftHand.CurrentState);
        Assert.False(TestGame.Object("SoundController").GetComponents<AudioSource>().Single(a => a.loop).isPlaying);

        // One click signs each account in; a second click on the same buttons signs both out and
        // the Facebook button goes back to Connect.
        game.Do("click SettingScence ButtonLoginFacebook", "click SettingScence ButtonLoginGoogle");
        Assert.True(TestGame.Player.IsLoginFacebook && TestGame.Player.IsLoginGoogle);
        Assert.Equal("DisConnect", settings.ButtonFacebook.sprite.name);
        game.Do("click SettingScence ButtonLoginFacebook", "click SettingScence ButtonLoginGoogle");
        Assert.False(TestGame.Player.IsLoginFacebook || TestGame.Player.IsLoginGoogle);
        Assert.Equal("Connect", settings.ButtonFacebook.sprite.name);
        // The disconnects were saved: the next launch asks for a sign-in again.
        game.Restart();
        game.Do("click HomeScence ButtonMulti");
        Assert.True(TestGame.Active("PanelLogin"));
        game.Do("click PanelLogin ButtonBack", "click HomeScence ButtonSetting");
        // Share opens the game page through a url log line.
        Assert.Contains("[url] https://social.example/game-page", game.Do("click SettingScence ButtonShareFace"));

        // A game played with sound and vibration switched off logs neither.
        var played = game.Do("click SettingScence ButtonBack", "click HomeScence ButtonPlay", "wait 1", "tap", "wait 0.5");
        Assert.DoesNotContain("[sound]", played);
        Assert.DoesNotContain("[vibrate]", played);
        Assert.True(TestGame.Active("GameScence"));
        // With the left-hand setting changed, the knife icons are on the right side, not the left.
        Assert.Equal(0, Hud.LeftHandleKnife.childCount);
        Assert.True(Hud.RightHandleKnife.childCount > 0);
    }

    [Fact]
    public void Job17_FreeGift()
    {
        using var game = new TestGame();
        // The gift button is looked up again after each restart, since the old reference is not
        // reused.
        var gift = TestGame.Canvas.HomeScence.GetComponentInChildren<ButtonGiftController>();
        // The first press starts the gift timer without paying; 2 s later it reads 3:59:57.
        game.Do("click ButtonGift ButtonGift", "wait 2");
        Assert.Equal("3:59:57", gift.TextTime.text);
        Assert.Equal(0, TestGame.Player.Coin);

        // Saved five hours ago, as the game writes it: due on the next launch.
        PlayerPrefs.SetString(Config.DateTimeGif, DateTime.Now.AddHours(-5).ToString());
        game.Restart();
        gift = TestGame.Canvas.HomeScence.GetComponentInChildren<ButtonGiftController>();
        // The five-hour-old time is past the four-hour timer, so the button plays its Gift state
        // and hides the time.
        Assert.Equal("Gift", gift.GetComponent<Animator>().CurrentState);
        Assert.False(gift.TextTime.gameObject.activeSelf);

        game.Do("click ButtonGift ButtonGift", "wait 0.5", "click ButtonGift ButtonGift");
        var coins = TestGame.Player.Coin; // one gift, though tapped twice
        // A gift pays between 100 and 149 coins, and the coin panel shows that exact amount.
        Assert.InRange(coins, 100, 149);
        Assert.Equal("FREE GIFTS\n+" + coins, TestGame.Canvas.PanelClampCoin.GetComponent<ClampCoinController>().TextCoin.text);
        // After 3.1 s the coin panel closes and the timer starts again from about four hours.
        game.Do("wait 3.1");
        Assert.False(TestGame.Active("PanelClampCoin"));
        Assert.Equal("3:59:59", gift.TextTime.text);
        Assert.True(gift.TextTime.gameObject.activeInHierarchy);
        // The coins and the new gift time are saved: after a restart the button is back in Idle.
        game.Restart();
        Assert.Equal(coins, TestGame.Player.Coin);
        Assert.Equal("Idle", TestGame.Canvas.HomeScence.GetComponentInChildren<ButtonGiftController>().GetComponent<Animator>().CurrentState);
    }

    [Fact]
    public void Job18_PowerUps()
    {
        using var game = new TestGame();
        game.Do("click Bottom ButtonPowerUp");
        var panel = TestGame.Canvas.PanelPowerUp.GetComponent<PanelPowerUp>();
        // A fresh player is level 1 with 0% second chance and 5% extra continue.
        Assert.Equal("Lv1", panel.TextLevelPowerUp.text);
        Assert.Equal("0% Second chance", panel.TextPercentSecondChance.text);
        Assert.Equal("5%", panel.TextPercentExtraContinuedNext.text);
        // At level 1 the upgrade button is not available, so the host refuses the click.
        Assert.StartsWith("refused", game.Do("click PanelPowerUp ButtonUpgrade"));
        game.Do("click PanelPowerUp ButtonSecondChance");
        // The second-chance description shows the current 0%.
        Assert.Equal("You have 0% chance to get it back if you miss the knife!", panel.TxtDes.text);

        // Level 5, as boss XP would raise it: the upgrade opens and costs 310 coins.
        TestGame.Player.LevelPowerUp = 5;
        // The panel is closed and reopened so it reads the new level, making the upgrade
        // available.
        game.Do("click PanelPowerUp ButtonBack", "click Bottom ButtonPowerUp", "click PanelPowerUp ButtonUpgrade");
        // With 0 coins the upgrade only shows the not-enough-coins notice.
        Assert.True(panel.NotEnoughCoin.activeSelf);
        // After the test panel's +1000, the upgrade costs 310: 1000 - 310 = 690.
        game.Do("click PanelCheat SetActive true", "click PanelCheat ButtonFreeCoin", "click PanelPowerUp ButtonUpgrade");
        Assert.Equal(690, TestGame.Player.Coin);
        // The button is disabled while the roll runs and enabled again after 5 s.
        Assert.False(panel.ButtonUpGrade.GetComponent<Button>().interactable);
        game.Do("wait 5");
        Assert.True(panel.ButtonUpGrade.GetComponent<Button>().interactable);
        var p = TestGame.Player;
        // The four perk percentages start at 0 and sum to 2 or 5 after the roll, so one roll adds
        // 2 or 5 in total.
        Assert.Contains(p.PercentSecondChance + p.PercentExtraContinued + p.PercentMoreCoinFreeGift + p.PercentDoubleXp, new[] { 2, 5 });
        Assert.Equal(p.PercentSecondChance + "% Second chance", panel.TextPercentSecondChance.text);

        // Back during a roll: the upgrade can be bought again when the panel reopens.
        game.Do("click PanelPowerUp ButtonUpgrade", "wait 0.5", "click PanelPowerUp ButtonBack", "click Bottom ButtonPowerUp");
        Assert.True(panel.ButtonUpGrade.GetComponent<Button>().interactable);
    }

    [Fact]
    public void Job19_LeaderBoard()
    {
        using var game = new TestGame();
        // Before any game the leaderboard signs in and reports no scores.
        var shown = game.Do("click Bottom ButtonLeaderBoard");
        Assert.Contains("[play games] signed in as", shown);
        Assert.Contains("[leaderboard] no scores", shown);

        LoseGame(game);
        // After one lost game the three boards hold the current coins, one knife hit and stage 1.
        Assert.Contains("[leaderboard] LEADERBOARD_ID_COIN: " + TestGame.Player.Coin + ", LEADERBOARD_ID_KNIFE_HIT: 1, LEADERBOARD_ID_STAGE: 1",
            game.Do("click Bottom ButtonLeaderBoard"));
    }

    [Fact]
    public void Job20_Rate()
    {
        using var game = new TestGame();
        const string store = "[url] https://play.google.com/store/apps/details?id=valmerix.net";
        // The rate button opens the store page directly.
        Assert.Contains(store, game.Do("click Bottom ButtonRate"));

        // The 10th game's result brings the prompt; Later closes it.
        TestGame.Game.CountPlayShowRate = 9;
        LoseGame(game);
        Assert.True(TestGame.Active("PanelRate"));
        game.Do("click PanelRate Buttonlater");
        Assert.False(TestGame.Active("PanelRate"));

        // The 50th brings it again; Rate opens the store, Never closes it for good.
        TestGame.Game.CountPlayShowRate = 49;
        game.Do("click PanelDone ButtonBack");
        LoseGame(game);
        // Rate on the prompt opens the same store page; Never then closes it.
        Assert.Contains(store, game.Do("click PanelRate ButtonRate"));
        game.Do("click PanelRate ButtonNever");
        Assert.False(TestGame.Active("PanelRate"));

        // After Never, even the 100th game's result shows no prompt.
        TestGame.Game.CountPlayShowRate = 99;
        game.Do("click PanelDone ButtonBack");
        LoseGame(game);
        Assert.False(TestGame.Active("PanelRate"));
    }

    [Fact]
    public void Job21_VipPanel()
    {
        using var game = new TestGame();
        game.Do("click HomeScence ButtonVip");
        Assert.True(TestGame.Active("PanelVipMember"));
        // Without an approval the subscription is declined as unpaid and VIP stays unset.
        game.Do("click PanelVipMember ButtonStartForFree");
        Assert.Contains("[store] purchase of 'subscription' declined: unpaid", TestGame.Logged);
        Assert.Equal(0, PlayerPrefs.GetInt(Config.IsVipMember, 0));

        TestStore.Approve(UnityIap.kProductIDSubscription);
        var start = TestGame.Canvas.PanelVipMember.GetComponent<PanelVipMember>().ImageButtonStart;
        Assert.Equal("Sprite3daysTrail", start.sprite.name);
        // Once VIP is approved, the start image takes no taps and the home VIP button is refused
        // too.
        Assert.Equal("refused: ImageButtonStart takes no taps", game.Do("click PanelVipMember ButtonStartForFree"));
        game.Do("click PanelVipMember ButtonBack");
        Assert.False(TestGame.Active("PanelVipMember"));
        Assert.Equal("refused: BtnVip takes no taps", game.Do("click HomeScence ButtonVip"));
    }

    [Fact]
    public void Job22_TestPanel()
    {
        using var game = new TestGame();
        // Opening the test panel turns test mode on; FreeContinue then reads True and FreeCoin
        // gives 1000 coins, shown on home too.
        game.Do("click PanelCheat SetActive true", "click PanelCheat ButtonFreeContinue", "click PanelCheat ButtonFreeCoin");
        Assert.True(TestGame.Canvas.IsTest);
        Assert.Equal("FreeContinue True", TestGame.Canvas.PanelCheat.GetComponent<PanelCheatController>().TxtFreeContinue.text);
        Assert.Equal(1000, TestGame.Player.Coin);
        Assert.Equal("1000", TestGame.Canvas.HomeScence.GetComponent<HomeScenceController>().TextCoin.text);

        // Free continue: the continue panel comes and resumes play without any video.
        game.Do("click PanelCheat SetActive false");
        // Videos are off, yet the continue panel still opens because free continue is on.
        TestAds.VideosReady = false;
        game.Do("click HomeScence ButtonPlay");
        game.FailStage();
        Assert.True(TestGame.Active("PanelContinue"));
        // The log is cleared so the ads check below sees only what the continue does.
        Engine.Log.Clear();
        game.Do("wait 0.5", "click PanelContinue ButtonContinue", "wait 0.5");
        Assert.DoesNotContain("[ads]", TestGame.Logged);
        Assert.False(TestGame.Active("PanelContinue"));
        Assert.True(TestGame.Game.IsPlaying);

        // Reset clears the coins to 0, and the restart shows that was saved.
        game.Do("click PanelCheat SetActive true", "click PanelCheat ButtonReset");
        Assert.Equal(0, TestGame.Player.Coin);
        game.Restart();
        Assert.Equal(0, TestGame.Player.Coin);
    }

    [Fact]
    public void Job23_MechanicTest()
    {
        using var game = new TestGame();
        game.Do("click HomeScence ButtonPlay", "wait 1");
        // Eight taps throw stage 1's eight knives; after 1.5 s stage 2 is loaded.
        for (var i = 0; i < 8; i++) game.Do("tap", "wait 0.3");
        game.Do("wait 1.5");
        Assert.Equal("STAGE 2", Hud.TextCurrentStage.text);

        var seen = new List<string>();
        for (var i = 0; i < 4; i++)
        {
            // A second press while the target comes in is ignored.
            game.Do("click GameController ButtonTestMechanic", "click GameController ButtonTestMechanic", "wait 0.35");
            // Each entry joins the mechanic id, the obstacle type and the knife count shown on the
            // HUD.
            seen.Add(Hud.TextMechanic.text + " " + Hud.TextTypeObs.text + " " + Hud.TextKnife.text);
        }
        // Four presses step through stage 2's entries in order: S2A with h0, h3 and h19, then S2B.
        Assert.Equal(new[]
        {
            "mechanic: S2A ________: h0 sumKnife: 8",
            "mechanic: S2A ________: h3 sumKnife: 8",
            "mechanic: S2A ________: h19 sumKnife: 8",
            "mechanic: S2B ________: h0 sumKnife: 8",
        }, seen);

        // At stage 100 (zone 19, level 4, as 99 cleared stages leave it) the table wraps to 0 and
        // steps through stage 10's bosses.
        TestGame.Game.CurrentStage = 19;
        TestGame.Game.CurrentLevel = 4;
        // The 2 s wait lets the boss stage load before its name is read.
        game.Do("click GameController ButtonTestMechanic", "wait 2");
        Assert.Equal("mechanic: S10E1", Hud.TextMechanic.text);
        // Either boss name may appear, so both are accepted.
        Assert.Contains(Hud.TextCurrentStage.text, new[] { "Boss: MadBug", "Boss: KumbaHumba" });
    }

    [Fact]
    public void Job24_SmallParts()
    {
        using var game = new TestGame();
        // Effects are spawned from the shared pool with the prefabs the game loads.
        var prefabs = LoadRefPrefaps.Ins.PrefabsPool;
        var pool = PrefabsPoolControl.SpawnPool;

        // Pooled effects play their animation, then go back to the pool after their time.
        var wood = pool.Spawn(prefabs.FxWood, Vector3.zero, Quaternion.identity);
        var fight = pool.Spawn(prefabs.FxFightBossEasy, Vector3.zero, Quaternion.identity);
        Assert.Equal("Break", wood.GetComponent<SkeletonAnimation>().state.GetCurrent(0).AnimationName);
        Assert.Equal(Config.Animation2, fight.GetComponent<SkeletonAnimation>().AnimationState.GetCurrent(0).AnimationName);
        // After 1.1 s the wood effect is back in the pool (inactive) while the fight effect is
        // still out; another 0.5 s returns it too.
        game.Do("wait 1.1");
        Assert.False(wood.gameObject.activeSelf);
        Assert.True(fight.gameObject.activeSelf);
        game.Do("wait 0.5");
        Assert.False(fight.gameObject.activeSelf);

        // A coin flying out of the target stops once it has left it.
        game.Do("click HomeScence ButtonPlay", "wait 1");
        // The coin is built by hand with a trigger collider and a kinematic body, then placed on
        // the target.
        var coin = new GameObject("RandomCoin");
        coin.AddComponent<BoxCollider2D>();
        coin.AddComponent<Rigidbody2D>();
        coin.AddComponent<RandomCoin>();
        coin.GetComponent<BoxCollider2D>().isTrigger = true;
        coin.GetComponent<Rigidbody2D>().isKinematic = true;
        coin.transform.position = TestGame.Game.MonsterPossition.position;
        coin.GetComponent<RandomCoin>().Init(0);
        game.Do("wait 0.3");
        // While it is still over the target the coin moves at speed 2.
        Assert.Equal(2f, coin.GetComponent<RandomCoin>().Speed);
        game.Do("wait 1.2");
        // Once clear of the target its speed drops to 0 and its position stays put, more than 1.2
        // units right of the target.
        Assert.Equal(0f, coin.GetComponent<RandomCoin>().Speed);
        var stopped = coin.transform.position;
        game.Do("wait 0.3");
        Assert.Equal(stopped, coin.transform.position);
        Assert.True(stopped.x > TestGame.Game.MonsterPossition.position.x + 1.2f);

        var list = new List<DataKnifeShopPlayer> { new DataKnifeShopPlayer { IsKnifeOpen = true, Count = 3 }, new DataKnifeShopPlayer() };
        // Round trip through JsonHelper: both entries come back, including the default one as
        // False 0.
        var back = JsonHelper.FromJson<DataKnifeShopPlayer>(JsonHelper.ToJson(list, true));
        Assert.Equal("True 3|False 0", string.Join("|", back.Select(k => k.IsKnifeOpen + " " + k.Count)));

        var clip = ScriptableObject.CreateInstance<SpineSkeletonFlipClip>();
        clip.template.flipX = true;
        // The playable's behaviour takes the template's flipX while flipY stays false.
        var behaviour = ((ScriptPlayable<SpineSkeletonFlipBehaviour>)clip.CreatePlayable(new PlayableGraph(), coin)).GetBehaviour();
        Assert.True(behaviour.flipX && !behaviour.flipY);
        // The behaviour is a separate object from the template, so later changes to one do not
        // touch the other.
        Assert.NotSame(clip.template, behaviour);

        // Swipes and taps are reported for the one frame they happen.
        var swipes = new List<string>();
        // A leftward drag and a tap are queued before stepping, and each step then reads
        // SwipeControll once.
        Input.Drag(new Vector2(500, 900), new Vector2(200, 950));
        Input.Tap(new Vector2(500, 900));
        for (var i = 0; i < 5; i++)
        {
            Engine.Step();
            var s = SwipeControll.Ins;
            swipes.Add((s.Tap ? "tap" : "") + (s.SwipeLeft ? "left" : "") + (s.SwipeRight ? "right" : "") + (s.SwipeUp ? "up" : "") + (s.SwipeDown ? "down" : ""));
        }
        // Each tap or swipe is true for one step only, and the steps between them report nothing.
        Assert.Equal(new[] { "tap", "left", "", "tap", "" }, swipes);
    }
}
