// Jobs 1-12 of JOBS.md: one short test each, driven as a player drives them (host commands, or
// the C# call a button makes), reading what the game shows and saves.
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SocialPlatforms;
using Xunit;

public class JobTests1
{
    // ---- playing ----

    /// <summary>Throws until the stage clears, then waits for the next one to load.</summary>
    private static void ClearStage(TestGame game)
    {
        // The 30-throw cap ends the loop even if a stage never clears, so the test fails instead
        // of hanging. The loop stops as soon as IsPlaying turns false, which is the only sign of a
        // cleared stage used here.
        for (var i = 0; i < 30 && TestGame.Game.IsPlaying; i++) game.Throw();
        // If 30 throws did not clear the stage, the failure is reported here rather than by a
        // later assertion about the wrong stage.
        Assert.False(TestGame.Game.IsPlaying);
        // The 1.2 s wait lets the next stage load, so whatever follows (another ClearStage, a
        // show, a fail) acts on the new stage. Job05 uses the same wait after its last throw.
        game.Do("wait 1.2");
    }

    /// <summary>From home: a normal game played up to its first boss (stage 5).</summary>
    private static void PlayToBoss(TestGame game)
    {
        // Plays from the home screen; the caller must be on home with no game running.
        game.Do("click HomeScence ButtonPlay");
        // Four cleared stages from stage 1 reach the boss: the count asserted next reads 5 after
        // these four clears.
        for (var i = 0; i < 4; i++) ClearStage(game);
        Assert.Equal(5, TestGame.Game.CountStageFinish);
    }

    /// <summary>From home, as a guest with that many coins: the versus panel.</summary>
    private static string OpenVersus(TestGame game, int coins)
    {
        // The coins are set directly, before the panel opens, so the versus panel is drawn with
        // this amount (Job11 shows 99 is too few and 150 is enough).
        TestGame.Player.Coin = coins;
        // The order matters: Multi opens the sign-in panel first (see Job10), Guest passes it, and
        // show returns the screen text for the caller.
        return game.Do("click HomeScence ButtonMulti", "click PanelLogin ButtonGuest", "show");
    }

    // ---- the jobs ----

    [Fact]
    public void Job01_LaunchShowsHomeAndKeepsThePlayer()
    {
        // Each test builds its own TestGame in a using block, so it is disposed even when an
        // assertion throws; the state is read through the static TestGame.Game, TestGame.Player
        // and TestGame.Canvas.
        using var game = new TestGame(3);
        // A first launch shows zero coins, knife_0, stage 0, score 0 and the VIP button in its
        // not-yet-member sprite.
        var home = game.Do("show");
        Assert.Contains("TextCoin = 0", home);
        Assert.Contains("ImgKnife [knife_0]", home);
        Assert.Contains("TextStage = Stage 0", home);
        Assert.Contains("TextScore = Score 0", home);
        Assert.Contains("BtnVip [SpriteVipBecame]", home);
        // The generated name is "Player " plus four digits; it is kept to check that a restart
        // does not make a new one.
        var name = TestGame.Player.NameFacebook;
        Assert.Matches(@"^Player \d{4}$", name);

        TestGame.Player.Coin = 42;
        TestGame.Player.HighState = 7;
        TestGame.Player.HighScore = 55;
        // The values are set in memory, so they are saved explicitly here; without this call the
        // restart below would load the old save.
        LoadDataPlayer.SaveDataPlayer();
        // Restart reloads the game, so the assertions after it read only what was saved.
        game.Restart();
        home = game.Do("show");
        Assert.Contains("TextCoin = 42", home);
        Assert.Contains("TextStage = Stage 7", home);
        Assert.Contains("TextScore = Score 55", home);
        Assert.Equal(name, TestGame.Player.NameFacebook);
    }

    [Fact]
    public void Job02_TapOnHomeChangesTheBackground()
    {
        using var game = new TestGame();
        // One tap on home moves the background from bg_0 to bg_1 and plays the SetBg sound.
        Assert.Contains("Background [bg_1]", game.Do("tap", "show"));
        Assert.Contains("[sound] SetBg", TestGame.Logged);
        // Four more taps, five in all, give bg_0 again; with tap 7 giving bg_2 below, the
        // backgrounds wrap after five steps.
        Assert.Contains("Background [bg_0]", game.Do("tap", "tap", "tap", "tap", "show"));
        // Two more taps, seven in total, before the restart; the background must come back as
        // bg_2, so the choice is saved without an explicit save call.
        game.Do("tap", "tap");
        game.Restart();
        Assert.Contains("Background [bg_2]", game.Do("show"));
    }

    [Fact]
    public void Job03_NormalPlayClearsStagesUpToTheBoss()
    {
        using var game = new TestGame(4);
        // The 0.5 s wait lets stage 1 load before show reads it.
        var screen = game.Do("click HomeScence ButtonPlay", "wait 0.5", "show");
        Assert.Contains("TextCurrentStage = STAGE 1", screen);
        // Stage 1 starts with eight knife icons on the left, all unthrown.
        Assert.Contains("LeftHandleKnife: 8 shown (item_knife x8)", screen);
        // Starting a game raises DataKnifeShop[1].Count to 1; Job06 sets it to 2 to stand for the
        // third game.
        Assert.Equal(1, TestGame.Player.DataKnifeShop[1].Count);

        // One throw raises the counter to 1 and turns one icon into the ActiveItemKnife sprite,
        // leaving seven unthrown.
        game.Throw();
        screen = game.Do("show");
        Assert.Contains("TextCountKnife = 1", screen);
        Assert.Contains("LeftHandleKnife: 8 shown (item_knife x7, ActiveItemKnife)", screen);

        ClearStage(game);
        Assert.Contains("TextCurrentStage = STAGE 2", game.Do("show"));
        ClearStage(game);
        ClearStage(game);
        ClearStage(game);
        // The extra 2 s lets the boss stage come in, which plays boss_fight1.
        game.Do("wait 2");
        Assert.Contains("[sound] boss_fight1", TestGame.Logged);
        Assert.Contains("TextCurrentStage = Boss: Conigo", game.Do("show"));
        // Clearing the boss adds knife id 203 to ListEquipIdKnife.
        ClearStage(game);
        Assert.Contains(203, TestGame.Game.ListEquipIdKnife);
    }

    [Fact]
    public void Job04_StuckKnifeCollectsTheCoinsItPasses()
    {
        using var game = new TestGame(1);
        game.Do("click HomeScence ButtonPlay");
        // A single throw, then 3 s for the stuck knife to turn with the target and pick up coins
        // it passes.
        game.Throw();
        game.Do("wait 3");
        Assert.Contains("[sound] Get_Coin", TestGame.Logged);
        var coins = TestGame.Player.Coin;
        Assert.True(coins > 0);
        // The coin count shows on the game screen and is also pushed to the home and shop coin
        // texts, checked on the next two lines.
        Assert.Contains("TextCoin = " + coins, game.Do("show"));
        Assert.Equal(coins.ToString(), TestGame.Canvas.HomeScence.GetComponent<HomeScenceController>().TextCoin.text);
        Assert.Equal(coins.ToString(), TestGame.Canvas.ShopScence.GetComponent<ShopScenceController>().TextCoin.text);
        // No explicit save here, unlike Job01: the coins must survive the restart because the game
        // saves them itself.
        game.Restart();
        Assert.Equal(coins, TestGame.Player.Coin);
    }

    [Fact]
    public void Job05_FailOffersAContinueThenTheResult()
    {
        using var game = new TestGame(1);
        game.Do("click HomeScence ButtonPlay");
        // After the fail, the continue panel opens with its countdown at 10 and the high stage and
        // score are already recorded as 1 and 1.
        game.FailStage();
        Assert.Contains("[sound] Hit_Knife", TestGame.Logged);
        var screen = game.Do("show");
        Assert.Contains("[PanelContinue]", screen);
        Assert.Contains("TxtCountDown = 10", screen);
        Assert.Equal((1, 1), (TestGame.Player.HighState, TestGame.Player.HighScore));

        // Continue plays a video and the stage goes on with a new knife.
        game.Do("click PanelContinue ButtonContinue");
        // Continue runs the video to its end before the panel closes.
        Assert.Contains("played to the end", TestGame.Logged);
        Assert.False(TestGame.Active("PanelContinue"));
        game.Throw();
        // The knife counter reads 2 after one more throw, so it carries on from before the fail
        // instead of restarting.
        Assert.Contains("TextCountKnife = 2", game.Do("show"));

        // The continue is spent: the next fail goes to the result panel.
        game.ThrowIntoKnife();
        game.Do("wait 1");
        Assert.True(TestGame.Active("PanelDone"));
        Assert.False(TestGame.Active("PanelContinue"));

        // A new run: No thanks on its continue panel leads to the result panel too.
        game.Do("click PanelDone ButtonRestart", "wait 0.5");
        game.FailStage();
        // Right after a fail the No thanks button is hidden, so the host refuses the click with
        // this exact message.
        Assert.Equal("refused: ButtonNoThanks is not shown", game.Do("click PanelContinue ButtonNoThanksHandle"));
        // After 2 s the button is shown and the same click goes through to the result panel.
        game.Do("wait 2", "click PanelContinue ButtonNoThanksHandle");
        Assert.True(TestGame.Active("PanelDone"));
        Assert.False(TestGame.Active("PanelContinue"));

        // A run whose last knife fails: Continue gives that knife back, and its throw clears the stage.
        game.Do("click PanelDone ButtonRestart", "wait 0.5");
        // The icons are read from the game screen: each unthrown knife keeps the item_knife
        // sprite.
        var icons = TestGame.Canvas.GameScence.GetComponent<GameScenceController>().LeftHandleKnife;
        // Throws until only one unthrown icon is left, capped at 20 throws so a miscount cannot
        // loop forever.
        for (var i = 0; i < 20 && icons.Cast<Transform>().Count(t => t.GetComponent<UnityEngine.UI.Image>().sprite.name == "item_knife") > 1; i++)
        {
            game.Throw();
        }
        // The last knife is thrown into a stuck knife, failing the stage with no knives left.
        game.ThrowIntoKnife();
        game.Do("wait 1", "click PanelContinue ButtonContinue");
        // The knife given back by Continue clears the stage, and the 1.2 s wait lets stage 2 load,
        // as in ClearStage.
        game.Throw();
        game.Do("wait 1.2");
        Assert.Contains("TextCurrentStage = STAGE 2", game.Do("show"));
    }

    [Fact]
    public void Job06_ResultPanelAfterAFailedRun()
    {
        using var game = new TestGame(1);
        TestAds.VideosReady = false; // no continue: straight to the result
        TestGame.Player.DataKnifeShop[1].Count = 2; // this is the third game
        TestGame.Game.CountPlayShowRate = 9; // and the tenth
        game.Do("click HomeScence ButtonPlay");
        game.FailStage();
        var screen = game.Do("show");
        // The result panel shows one knife hit and stage 1 for a run that failed on its first
        // stage.
        Assert.Contains("TxtCountKnife = 1", screen);
        Assert.Contains("TextCountStage = Stage 1", screen);
        Assert.Contains("BackText = HOME", screen);
        // The rate prompt opens on the tenth game, set up by CountPlayShowRate = 9 above.
        Assert.True(TestGame.Active("PanelRate"));
        // On this third game the result panel shows knife_1 as unlocked, and the unlock is stored
        // on the player.
        Assert.Contains("ImgKnifeUnlock [knife_1]", screen);
        Assert.True(TestGame.Player.DataKnifeShop[1].IsKnifeOpen);

        // The 0.1 s wait gives the share time to run before its log lines are read.
        game.Do("click PanelDone ButtonShare", "wait 0.1");
        Assert.Contains("[share]", TestGame.Logged);
        Assert.Contains("https://play.google.com/store/apps/details?id=valmerix.net", TestGame.Logged);

        // Back leaves the result panel for home and hides the game screen.
        game.Do("click PanelDone ButtonBack");
        Assert.True(TestGame.Active("HomeScence"));
        Assert.False(TestGame.Active("GameScence"));
    }

    [Fact]
    public void Job07_BossDefeatGivesXpAndAPerk()
    {
        using var game = new TestGame(4);
        // XP is set just under the next level so that one boss win raises it.
        TestGame.Player.XpPowerUp = 95;
        PlayToBoss(game);
        // The 2.5 s wait lets the boss stage come in before the throws start.
        game.Do("wait 2.5");
        ClearStage(game);
        // The 1.5 s wait lets the defeat panel open with its upgrade part.
        var screen = game.Do("wait 1.5", "show");
        Assert.Contains("[PanelDefeatBoss]", screen);
        Assert.Contains("PanelUpgraded", screen);
        Assert.Contains("TextDesPowerUpgraded = You have 5% chance to get it back if you Miss the knife", screen);
        Assert.Contains("TextLevel = Lv2", screen);
        // From 95 XP, one boss win leaves level 2 with 5 XP carried over, and the level-2 perk
        // sets the second chance to 5%, matching the description text above.
        Assert.Equal((2, 5f, 5), (TestGame.Player.LevelPowerUp, TestGame.Player.XpPowerUp, TestGame.Player.PercentSecondChance));

        // OK closes the defeat panel, and after 0.5 s the run goes on at stage 6.
        screen = game.Do("click PanelDefeatBoss ButtonOk", "wait 0.5", "show");
        Assert.DoesNotContain("[PanelDefeatBoss]", screen);
        Assert.Contains("TextCurrentStage = STAGE 6", screen);
    }

    [Fact]
    public void Job08_EquipPanelPagesThroughUnlockedKnives()
    {
        using var game = new TestGame(1);
        // Without videos a fail goes straight to the result panel, as in Job06.
        TestAds.VideosReady = false;
        TestGame.Player.Coin = 1000; // clearing a stage with this many coins unlocks knives 7 and 8
        game.Do("click HomeScence ButtonPlay");
        // Clearing one stage while holding these coins triggers the unlocks; the fail then shows
        // them on the result panel.
        ClearStage(game);
        game.FailStage();
        // The first unlocked knife shown is knife_7.
        Assert.Contains("ImgKnifeUnlock [knife_7]", game.Do("show"));

        // Close on the equip panel pages to the next unlocked knife, knife_8, rather than leaving
        // the panel.
        Assert.Contains("ImgKnifeUnlock [knife_8]", game.Do("click PanelEquipKnife ButtonClose", "show"));
        Assert.True(TestGame.Player.DataKnifeShop[7].IsKnifeOpen);
        // Unlocking stores the knife as open but does not equip it; the equipped knife is still 0.
        Assert.Equal(0, TestGame.Player.IdKnife);

        // Equip takes the knife on show (knife_8), closes the panel and updates the shop and home
        // knife images.
        game.Do("click PanelEquipKnife ButtonEquip");
        Assert.False(TestGame.Active("PanelEquipKnife"));
        Assert.Equal(8, TestGame.Player.IdKnife);
        Assert.Equal("knife_8", TestGame.Canvas.ShopScence.GetComponent<ShopScenceController>().ImageKnifeShow.sprite.name);
        Assert.Contains("ImgKnife [knife_8]", game.Do("click PanelDone ButtonBack", "show"));
    }

    [Fact]
    public void Job09_ChallengeCompletedAndSaved()
    {
        using var game = new TestGame(1);
        // ChapFruits is the count of completed Fruits challenges; the select panel shows the next
        // one, so 2 reads as Challenges 3, and the unset Can chapter reads as 1.
        TestGame.Player.ChapFruits = 2;
        var screen = game.Do("click HomeScence ButtonChallenges", "show");
        Assert.Contains("TxtChapFruits = Challenges 3", screen);
        Assert.Contains("TxtChapCan = Challenges 1", screen);

        // The 0.5 s wait lets the challenge load before show.
        screen = game.Do("click PanelSellectChap ButtonFruits", "wait 0.5", "show");
        Assert.Contains("TextCurrentStage = Fruits Challenges 3", screen);
        // The challenge is three levels long; the third clear opens the challenge-done panel.
        for (var level = 0; level < 3; level++) ClearStage(game);
        screen = game.Do("show");
        Assert.Contains("[PanelDoneChallengs]", screen);
        // Next challenge starts Fruits Challenges 4 right away.
        Assert.Contains("TextCurrentStage = Fruits Challenges 4", game.Do("click PanelDoneChallengs ButtonNexChallenges", "show"));
        game.Restart();
        // The completed challenge was saved: ChapFruits went from 2 to 3.
        Assert.Equal(3, TestGame.Player.ChapFruits);
        // This reads the screen text captured before Next and the restart, which shows the
        // challenge just completed.
        Assert.Contains("TxtChallengesStage = CHAllENGES 3 COMPLETE", screen); // the one just played
    }

    [Fact]
    public void Job10_VersusAsksForASignInOnce()
    {
        using var game = new TestGame();
        // On a first launch Multi opens the sign-in panel in place of home.
        var screen = game.Do("click HomeScence ButtonMulti", "show");
        Assert.Contains("[PanelLogin]", screen);
        Assert.DoesNotContain("[HomeScence]", screen);

        // Login signs in with LocalAccount, uses its user name as the player name and opens the
        // versus panel.
        screen = game.Do("click PanelLogin ButtonLogin", "show");
        Assert.Contains("[PanelPvp]", screen);
        Assert.True(TestGame.Player.IsLoginFacebook);
        Assert.Equal(LocalAccount.UserName, TestGame.Player.NameFacebook);
        Assert.Contains("TxtUserName1 = " + LocalAccount.UserName, screen);

        // After a restart Multi goes straight to the versus panel, so the sign-in was saved.
        game.Restart();
        screen = game.Do("click HomeScence ButtonMulti", "show");
        Assert.Contains("[PanelPvp]", screen);
        Assert.DoesNotContain("[PanelLogin]", screen);
    }

    [Fact]
    public void Job11_MatchmakingChargesOnlyForAFoundOpponent()
    {
        using var game = new TestGame(1);
        // The avatar server lives only for this test; its Up flag decides whether matchmaking can
        // reach it.
        using var server = new TestGame.AvatarServer();
        // With 99 coins the not-enough-coins image shows and the find button is hidden, so the
        // click is refused.
        OpenVersus(game, 99);
        Assert.True(TestGame.Active("ImgNotCoin"));
        Assert.Equal("refused: ButtonFind is not shown", game.Do("click PanelPvp ButtonFindUser"));

        game.Do("click PanelPvp ButtonBack");
        OpenVersus(game, 150);
        // With the server down, the search shows the not-connected panel and takes no coins.
        server.Up = false;
        game.Do("click PanelPvp ButtonFindUser");
        Assert.True(TestGame.Active("PanelNotConnect"));
        Assert.Equal(150, TestGame.Player.Coin);
        // OK closes the notice and shows the find button again for another try.
        game.Do("click PanelNotConnect ButtonOkNotConnect");
        Assert.False(TestGame.Active("PanelNotConnect"));
        Assert.True(TestGame.Active("ButtonFind"));

        server.Up = true;
        // With the server up, finding an opponent costs 100 coins at once: 150 becomes 50.
        game.Do("click PanelPvp ButtonFindUser");
        Assert.Equal(50, TestGame.Player.Coin);
        // After 1.4 s the opponent slot shows the computer's name and a downloaded picture.
        var screen = game.Do("wait 1.4", "show");
        Assert.Contains("TxtUserName2 = " + TestGame.Game.AiName, screen);
        Assert.Contains("ImgUser2 [picture ", screen);
        // One more second and the match screen replaces the versus panel, with multiplayer mode
        // on.
        game.Do("wait 1");
        Assert.True(TestGame.Active("GameScencePvp"));
        Assert.False(TestGame.Active("PanelPvp"));
        Assert.True(TestGame.Game.ModeMulltil);
    }

    [Fact]
    public void Job12_VersusTurnsAlternateUntilOneSideFails()
    {
        using var game = new TestGame(7);
        using var server = new TestGame.AvatarServer();
        // 100 coins is exactly one match's fee (Job11: 150 became 50).
        OpenVersus(game, 100);
        // 2.4 s covers the 1.4 s until the opponent shows and the 1 s until the match screen
        // opens, as in Job11.
        game.Do("click PanelPvp ButtonFindUser", "wait 2.4");
        var timer = TestGame.Canvas.GameScencePvp.GetComponent<GameScencePvpController>();
        Assert.False(TestGame.Game.AiComputer); // the player starts, with a budget of three knives
        Assert.Contains("Pvp1: 3 shown", game.Do("wait 2", "show"));
        Assert.InRange(timer.TimeTurn, 13.5f, 14.9f); // the 15 s turn runs

        var turns = 0;
        // Plays until a win or lose panel opens, capped at 100 steps so a stuck match fails the
        // test instead of hanging.
        for (var i = 0; i < 100 && !TestGame.Active("PanelPvpWin") && !TestGame.Active("PanelPvpLose"); i++)
        {
            var computer = TestGame.Game.AiComputer;
            // Only the player's turns need a throw; on the computer's turns the loop just lets
            // time pass.
            if (computer) game.Do("wait 0.25"); // the computer throws by itself
            else game.Throw();
            // A turn change is counted whenever AiComputer flips across one step.
            if (TestGame.Game.AiComputer != computer) turns++;
        }
        Assert.True(turns >= 2);
        Assert.True(TestGame.Active("PanelPvpWin")); // the computer hit a stuck knife
        // 100 coins, minus the 100 fee, plus the win, leaves 200, so a win pays 200.
        Assert.Equal(200, TestGame.Player.Coin);
        // The 3.5 s wait lets the win panel take its OK button before the click.
        game.Do("wait 3.5", "click PanelPvpWin BtnOk");
        Assert.True(TestGame.Active("PanelPvp"));
        Assert.False(TestGame.Active("GameScencePvp"));

        // The next match: the player lets the turn's 15 s run out and loses.
        game.Do("click PanelPvp ButtonFindUser", "wait 2.4");
        // Waits for the player's turn with a knife ready, so the 15 s below are counted from the
        // start of a player turn.
        game.WaitFor(() => !TestGame.Game.AiComputer && TestGame.KnifeReady);
        // Just over the 15 s turn with no throw: the turn runs out and the match is lost.
        game.Do("wait 15.1");
        Assert.True(TestGame.Active("PanelPvpLose"));
        // A loss pays nothing back; the coins stay at 100 after the fee.
        Assert.Equal(100, TestGame.Player.Coin);
        game.Do("wait 3.5", "click PanelPvpLose BtnOk");
        Assert.True(TestGame.Active("PanelPvp"));
        Assert.False(TestGame.Active("GameScencePvp"));
    }
}
