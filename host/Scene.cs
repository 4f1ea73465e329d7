// Builds the scene the Unity inspector would have held: the singletons, the pools, the
// GameController, the canvas with its 22 screens and panels, and the prefabs (kept inactive
// in a hidden holder so they never run). What the code walks is built as it expects; fields
// that only need some object are filled by one pass at the end (FillReferences).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using PathologicalGames;
using Spine.Unity;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scene
{
    /// <summary>
    /// Skin-name prefixes for monster bodies. Monster picks one from the monster's two-digit number
    /// as (number - 1) % 5, so monster 01 gets Metal, 05 gets Earth and 06 wraps back to Metal.
    /// </summary>
    private static readonly string[] Elements = { "Metal", "Nature", "Water", "Fire", "Earth" };

    /// <summary>The controllers on each screen and panel (the CanvasController field names).</summary>
    private static readonly Dictionary<string, Type[]> Panels = new Dictionary<string, Type[]>
    {
        { "HomeScence", new[] { typeof(HomeScenceController) } },
        { "GameScence", new[] { typeof(GameScenceController) } },
        { "SettingScence", new[] { typeof(SettingScenceController) } },
        { "ShopScence", new[] { typeof(ShopScenceController) } },
        { "PanelDone", new[] { typeof(PanelDoneStageController) } },
        { "PanelContinue", new[] { typeof(PanelContinueController) } },
        { "PanelEquipKnife", new[] { typeof(PanelEquipKnifeController) } },
        { "PanelSellectChap", new[] { typeof(PanelChallengesController) } },
        { "PanelDoneChallengs", new[] { typeof(PanelDoneChallengsController) } },
        { "PanelCheat", new[] { typeof(Animator), typeof(PanelCheatController) } },
        { "PanelPvp", new[] { typeof(PanelPvpController) } },
        { "GameScencePvp", new[] { typeof(GameScenceController), typeof(GameScencePvpController) } },
        { "PanelPvpWin", new[] { typeof(PanelPvpWin) } },
        { "PanelPvpLose", new[] { typeof(PanelPvpLose) } },
        { "PanelLogin", new[] { typeof(LoginScenceController) } },
        { "PanelNotConnect", new[] { typeof(PanelNotConnected) } },
        { "PanelClampCoin", new[] { typeof(Animator), typeof(ClampCoinController) } },
        { "PanelRate", new[] { typeof(PanelRateController) } },
        { "PanelVipMember", new[] { typeof(PanelVipMember) } },
        { "PanelDefeatBoss", new[] { typeof(PanelDefeatBossController) } },
        { "PanelDesPowerUp", new[] { typeof(PanelDesPowerUp) } },
        { "PanelPowerUp", new[] { typeof(PanelPowerUp) } },
    };

    /// <summary>The button each of these handlers is wired to, as "Controller.Method" → the
    /// controller's field holding it (a list field with its index in brackets). A click on the
    /// handler is a press of that button, so it needs the button shown and pressable.</summary>
    public static readonly Dictionary<string, string> ButtonOf = new Dictionary<string, string>
    {
        { "HomeScenceController.ButtonVip", "BtnVip" },
        { "ShopScenceController.ButtonUnlockHandle", "ButtonUnlock" },
        { "ShopScenceController.ButtonUserAllKnife", "ButtonUserAll" },
        { "ShopScenceController.ButtonWatchVideo", "BtnWatchVideo" },
        { "ShopScenceController.ButtonPack1", "ListGroupKnifeShopPack[0]" },
        { "ShopScenceController.ButtonPack2", "ListGroupKnifeShopPack[1]" },
        { "ShopScenceController.ButtonPack3", "ListGroupKnifeShopPack[2]" },
        { "ShopScenceController.ButtonPack4", "ListGroupKnifeShopPack[3]" },
        { "ShopScenceController.ButtonPack5", "ListGroupKnifeShopPack[4]" },
        { "ShopScenceController.ButtonPack6", "ListGroupKnifeShopPack[5]" },
        { "ShopScenceController.ButtonPack7", "ListGroupKnifeShopPack[6]" },
        { "ShopScenceController.ButtonByVipMember", "ListGroupKnifeShopPack[7]" },
        { "SettingScenceController.ButtonRemoveAds", "BtnRemoveAds" },
        { "SettingScenceController.ButtonRemoveAdsFreeContinue", "BtnRemoveAdsContinue" },
        { "PanelContinueController.ButtonNoThanksHandle", "ButtonNoThanks" },
        { "PanelDoneStageController.ButtonRandomAction", "ImgButtonRandom" },
        { "PanelPvpController.ButtonFindUser", "ButtonFind" },
        { "PanelPvpWin.BtnOk", "ButtonOk" },
        { "PanelPvpLose.BtnOk", "ButtonOk" },
        { "PanelVipMember.ButtonStartForFree", "ImageButtonStart" },
        { "PanelPowerUp.ButtonUpgrade", "ButtonUpGrade" },
    };

    /// <summary>The button object wired to that handler, or null when it has no button of its own.</summary>
    public static GameObject ButtonFor(Component controller, string method)
    {
        // The key is the controller's runtime type name plus the method, so a subclass of a listed
        // controller, or any unlisted handler, gets null.
        if (!ButtonOf.TryGetValue(controller.GetType().Name + "." + method, out var path)) return null;
        // A path such as "ListGroupKnifeShopPack[3]" is split at the bracket: the field name comes
        // before it, and the index is the text between the bracket and the last character, here
        // "3".
        var bracket = path.IndexOf('[');
        // GetField without binding flags finds public instance fields only, so every field named
        // in ButtonOf must be public. Otherwise field is null and the next line throws.
        var field = controller.GetType().GetField(bracket < 0 ? path : path.Substring(0, bracket));
        var value = field.GetValue(controller);
        // The list entry is read through the non-generic IList, so any list type works, and an
        // index past the end throws. For example, Pack4 reads entry 3 of ListGroupKnifeShopPack,
        // which BuildShop fills in pack order.
        if (bracket >= 0) value = ((System.Collections.IList)value)[int.Parse(path.Substring(bracket + 1, path.Length - bracket - 2))];
        // Component values, including the Transform entries of the pack list, give their
        // GameObject. Any other value must already be a GameObject, or the cast throws.
        return value is Component c ? c.gameObject : (GameObject)value;
    }

    /// <summary>
    /// A null parent leaves the object at the root. SetParent with false keeps the local transform
    /// values rather than the world ones, and components are added in the order passed.
    /// </summary>
    public static GameObject Make(string name, Transform parent, params Type[] components)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        foreach (var type in components) go.AddComponent(type);
        return go;
    }

    /// <summary>
    /// Returns the component rather than the object, for callers that keep only the component.
    /// </summary>
    private static T Add<T>(string name, Transform parent = null) where T : Component
    {
        return Make(name, parent).AddComponent<T>();
    }

    /// <summary>An object showing a placeholder picture of its own name.</summary>
    private static GameObject Picture(string name, Transform parent, params Type[] components)
    {
        // The Image is added before the extra components, so a Button passed in finds a graphic
        // already on the object.
        var go = Make(name, parent, typeof(Image));
        go.GetComponent<Image>().sprite = new Sprite(name);
        foreach (var type in components) go.AddComponent(type);
        return go;
    }

    private static List<Sprite> Sprites(string prefix, int count)
    {
        // Sprite names count from zero: Sprites("bg_", 5) gives bg_0 to bg_4, so index i of the
        // list always holds prefix + i.
        return Enumerable.Range(0, count).Select(i => new Sprite(prefix + i)).ToList();
    }

    /// <summary>Creates the whole scene (between Engine.BeginLoad and EndLoad), in the order its
    /// Awake messages must run: pools, player data, holders and singletons, GameController, canvas.</summary>
    public static void Build(string dataDir)
    {
        // One SpawnPool per pool name in Config. Each pool object is named after its pool, and
        // poolName is set to the same string.
        foreach (var pool in new[] { Config.Prefaps, Config.PoolUi, Config.PoolUiPvp })
        {
            Add<SpawnPool>(pool).poolName = pool;
        }
        // Player data is loaded from dataDir before any other game object exists.
        Add<LoadDataPlayer>("LoadDataPlayer").PlayerDataDefault = GameData.LoadPlayer(dataDir);
        var refPrefabs = Add<LoadRefPrefaps>("LoadRefPrefaps");
        var refSounds = Add<LoadRefSounds>("LoadRefSounds");
        // Every public field of SoundControllerTmp gets a placeholder AudioClip named after the
        // field, so sounds read by the game, such as Hit_Wood or boss_fight1, are set.
        foreach (var field in typeof(SoundControllerTmp).GetFields())
        {
            field.SetValue(refSounds.SoundControllerTmp, new AudioClip(field.Name));
        }
        Add<SoundController>("SoundController");
        Add<API>("API");
        Add<UnityIap>("UnityIap");
        Add<GooglePlayServicesScript>("GooglePlayServicesScript");
        Add<FacebookController>("FacebookController");
        Add<PrefabsPoolControl>("PrefabsPoolControl");
        Add<SwipeControll>("SwipeControll");
        Add<EventSystem>("EventSystem");

        // GameController is created here, but its fields are filled only after the prefabs exist,
        // because BuildGameController passes the prefab pools on to LoadZones.
        var game = Add<GameController>("GameController");
        var continuePanel = BuildCanvas(dataDir);

        // The holder is inactive before BuildPrefabs attaches anything to it, so every prefab is
        // created already inactive in the hierarchy and pools clone from it.
        var holder = Make("Prefabs", null);
        holder.SetActive(false);
        refPrefabs.PrefabsPool = BuildPrefabs(holder.transform);
        // Runs after BuildPrefabs because the returned pools go on to GameData.LoadZones.
        BuildGameController(dataDir, game, refPrefabs.PrefabsPool);

        // The ring of points was made in the editor with the panel's own context-menu command.
        continuePanel.Point = Make("Point", holder.transform, typeof(RectTransform), typeof(Image));
        // Point (under the hidden holder), GroupPoint (made in BuildCanvas) and this count of 60
        // are all assigned before InitCirclePoint is called.
        continuePanel.NumObjectsPoint = 60;
        continuePanel.InitCirclePoint();

        // Runs last, so every object built above is walked and only the fields left empty by the
        // explicit steps get a placeholder.
        FillReferences();
    }

    private static void BuildGameController(string dataDir, GameController game, PrefabPools prefabs)
    {
        game.DataShop = GameData.LoadShop(dataDir);
        game.SpawnKnifePoss = Make("SpawnKnifePoss", game.transform).transform;
        // Positions are set after parenting and are world positions: the knife spawns 3.5 below
        // the origin and the target sits 1.5 above it, 5 units apart.
        game.SpawnKnifePoss.position = new Vector3(0, -3.5f, 0);
        game.MonsterPossition = Make("MonsterPossition", game.transform).transform;
        game.MonsterPossition.position = new Vector3(0, 1.5f, 0);
        // The computer's knife looks from both edges of the knife toward the target, within the
        // turn of the target under a flying knife.
        game.PossAi = Make("PossAi", game.transform).transform;
        // The two look points sit 0.125 to the left and right of the knife spawn at the same
        // height, 0.25 apart.
        game.PossAi.position = new Vector3(-0.125f, -3.5f, 0);
        game.PossAi2 = Make("PossAi2", game.transform).transform;
        game.PossAi2.position = new Vector3(0.125f, -3.5f, 0);
        game.Angle = 6;
        // The mask holds only the Default layer.
        game.LayerMask = LayerMask.GetMask("Default");
        game.BackGround = Add<SpriteRenderer>("BackGround", game.transform);
        // Both lists hold 431 sprites, knife_0 to knife_430, so index i gives the same knife in
        // both. The shop slots built in BuildShop also end at 430.
        game.ListSprite = Sprites("knife_", 431);
        game.ListShadowSprite = Sprites("knife_shadow_", 431);
        game.ListBackGround = Sprites("bg_", 5);
        // The background starts on bg_0, the first of the five.
        game.BackGround.sprite = game.ListBackGround[0];
        game.CoinWinPvp = Sprites("coin_win_", 6).ToArray();
        game.ColorLevelOn = Color.white;
        game.ColorLevelOff = Color.grey;
        // Zones are loaded with the prefab pools built just before; the mechanic tables come
        // after.
        GameData.LoadZones(dataDir, game, prefabs);
        GameData.LoadMechanics(dataDir, game);
    }

    /// <summary>The canvas and its panels, each inactive with its controllers; returns the
    /// continue panel, whose ring of points is made once the prefabs exist.</summary>
    private static PanelContinueController BuildCanvas(string dataDir)
    {
        var canvas = Make("Canvas", null, typeof(RectTransform), typeof(CanvasController));
        var controller = canvas.GetComponent<CanvasController>();
        // Every public Transform field of CanvasController becomes a panel named after the field.
        // That name is looked up in Panels, so a Transform field with no entry there throws
        // KeyNotFoundException.
        foreach (var field in typeof(CanvasController).GetFields().Where(f => f.FieldType == typeof(Transform)))
        {
            var panel = Make(field.Name, canvas.transform, typeof(RectTransform));
            // Controllers are added while the new panel is still active; the panel is then
            // switched off and its transform stored in the field.
            foreach (var type in Panels[field.Name]) panel.AddComponent(type);
            panel.SetActive(false);
            field.SetValue(controller, panel.transform);
        }

        var home = controller.HomeScence;
        // The gift button is created only on the home screen.
        Make("ButtonGift", home, typeof(Image), typeof(Button), typeof(Animator), typeof(ButtonGiftController));
        foreach (var panel in new[] { home, controller.PanelDone, controller.PanelDoneChallengs })
        {
            // Each of these three panels gets a child with its own BottomController.
            Make("Bottom", panel, typeof(BottomController));
        }

        foreach (var panel in new[] { controller.GameScence, controller.GameScencePvp })
        {
            var levels = Make("CountLevel", panel);
            // Five markers, Level0 to Level4, all start grey. GameScencePvp also carries a
            // GameScenceController (see Panels), so both game panels get their own set.
            for (var i = 0; i < 5; i++) Make("Level" + i, levels.transform, typeof(Image)).GetComponent<Image>().color = Color.grey;
            panel.GetComponent<GameScenceController>().CountLevel = levels;
        }

        BuildShop(controller.ShopScence.GetComponent<ShopScenceController>());

        var pvp = controller.PanelPvp.GetComponent<PanelPvpController>();
        pvp.Vs = Make("Vs", pvp.transform, typeof(Image), typeof(Animator));
        // Four default avatars, avatar_default_0 to avatar_default_3, are set before the opponents
        // are loaded into the same panel.
        pvp.ListSpriteDefault = Sprites("avatar_default_", 4);
        GameData.LoadOpponents(dataDir, pvp);

        var powerUp = controller.PanelPowerUp.GetComponent<PanelPowerUp>();
        // The description panel, its texts and its icon are all created first and hidden only
        // afterwards, so the children are built under an active parent.
        powerUp.PanelDescription = Picture("PanelDescription", powerUp.transform);
        powerUp.TxtLogo = Add<Text>("TxtLogo", powerUp.PanelDescription.transform);
        powerUp.TxtDes = Add<Text>("TxtDes", powerUp.PanelDescription.transform);
        powerUp.IconDes = Add<Image>("IconDes", powerUp.PanelDescription.transform);
        powerUp.PanelDescription.SetActive(false);
        for (var i = 1; i <= 4; i++)
        {
            var slot = Make("PowerSlot" + i, powerUp.transform);
            // The fields PowerUpLock1 to PowerUpLock4 and PowerUp1 to PowerUp4 are found by name.
            // A slot number with no such field makes GetField return null and SetValue throw.
            typeof(PanelPowerUp).GetField("PowerUpLock" + i).SetValue(powerUp, Picture("PowerUpLock" + i, slot.transform));
            typeof(PanelPowerUp).GetField("PowerUp" + i).SetValue(powerUp, Picture("PowerUp" + i, slot.transform));
            // ListPower receives the slots in order, so entry 0 is PowerSlot1. It must already
            // hold a list when this runs.
            powerUp.ListPower.Add(slot.transform);
        }

        var defeat = controller.PanelDefeatBoss.GetComponent<PanelDefeatBossController>();
        defeat.PanelUpgraded = Picture("PanelUpgraded", defeat.transform);
        // The icon and the text are children of PanelUpgraded.
        defeat.ImageIcon = Add<Image>("ImageIcon", defeat.PanelUpgraded.transform);
        defeat.TextDesPowerUpgraded = Add<Text>("TextDesPowerUpgraded", defeat.PanelUpgraded.transform);

        var vip = controller.PanelVipMember.GetComponent<PanelVipMember>();
        vip.ImageButtonStart = Add<Image>("ImageButtonStart", vip.transform);
        // The same Sprite object is both the button's picture and SpriteStart3Trail.
        vip.ImageButtonStart.sprite = vip.SpriteStart3Trail = new Sprite("SpriteStart3Trail");

        var continuePanel = controller.PanelContinue.GetComponent<PanelContinueController>();
        // Only GroupPoint is made here; Point and NumObjectsPoint are set in Build once the prefab
        // holder exists.
        continuePanel.GroupPoint = Make("GroupPoint", continuePanel.transform, typeof(RectTransform)).transform;
        return continuePanel;
    }

    /// <summary>Shop groups whose child i is the slot of knife start + i: a frame Image, a Button
    /// and ButtonKnifeShop, with child 0 the knife Image. Pack slots stay hidden until bought.</summary>
    private static void BuildShop(ShopScenceController shop)
    {
        var t = shop.transform;
        // Slot ranges: normal 0 to 9, watch-video 50 to 79, coin 100 to 129, boss 200 to 244, and
        // four challenge groups of five starting at 300, 325, 350 and 375.
        shop.GroupKnifeShopNormal = Group(t, "GroupKnifeShopNormal", 0, 10, true);
        shop.GroupKnifeShopWatchVideo = Group(t, "GroupKnifeShopWatchVideo", 50, 30, true);
        shop.GroupKnifeShopCoin = Group(t, "GroupKnifeShopCoin", 100, 30, true);
        shop.GroupKnifeShopBossNormal = Group(t, "GroupKnifeShopBossNormal", 200, 45, true);
        shop.GroupKnifeShopBossChallengesFruits = Group(t, "GroupKnifeShopBossChallengesFruits", 300, 5, true);
        shop.GroupKnifeShopBossChallengesCan = Group(t, "GroupKnifeShopBossChallengesCan", 325, 5, true);
        shop.GroupKnifeShopBossChallengesCake = Group(t, "GroupKnifeShopBossChallengesCake", 350, 5, true);
        shop.GroupKnifeShopBossChallengesRubber = Group(t, "GroupKnifeShopBossChallengesRubber", 375, 5, true);
        // Packs are (start, count) pairs laid end to end: 400 to 402, 403 to 405 and so on. The
        // seventh covers 418 to 427 and the VIP pack 428 to 430.
        var packs = new[] { (400, 3), (403, 3), (406, 3), (409, 3), (412, 3), (415, 3), (418, 10), (428, 3) };
        for (var i = 0; i < packs.Length; i++)
        {
            // Indexes 0 to 6 become Pack1 to Pack7 and index 7 becomes PackVip, which ButtonOf
            // maps to ButtonByVipMember.
            var name = i < 7 ? "Pack" + (i + 1) : "PackVip";
            var pack = Group(t, name, packs[i].Item1, packs[i].Item2, false);
            // The pack group itself carries the cover Image and a Button, so ButtonFor resolves
            // the pack handlers to this group object.
            pack.gameObject.AddComponent<Image>().sprite = new Sprite("pack_cover");
            pack.gameObject.AddComponent<Button>();
            shop.ListGroupKnifeShopPack.Add(pack);
        }

        shop.ButtonUnlock = Make("ButtonUnlock", t, typeof(Image), typeof(Button));
        // The unlock button gets a Text child.
        Make("Text", shop.ButtonUnlock.transform, typeof(Text));
        shop.ButtonUserAll = Make("ButtonUserAll", t, typeof(Image), typeof(Button), typeof(Animator));
        var countHolder = Make("CountKnifeActive", t, typeof(Image));
        // The count text is a child of the CountKnifeActive picture.
        shop.TextCountKnifeActive = Add<Text>("TextCountKnifeActive", countHolder.transform);
        shop.ChapNormal = new Color(0.2f, 0.2f, 0.2f);
        shop.ChapCoin = new Color(0.8f, 0.6f, 0.1f);
        shop.ChapBoss = new Color(0.6f, 0.1f, 0.1f);
        shop.ChapBossChallenges = new Color(0.1f, 0.3f, 0.6f);
    }

    private static Transform Group(Transform shop, string name, int start, int count, bool shown)
    {
        var group = Make(name, shop);
        for (var i = 0; i < count; i++)
        {
            // Each slot is named by its knife number, so child 3 of the watch-video group is named
            // "53".
            var slot = Make((start + i).ToString(), group.transform, typeof(Image), typeof(Button), typeof(ButtonKnifeShop));
            Make("Knife", slot.transform, typeof(Image));
            // A slot is switched on or off only after its Knife child exists.
            slot.SetActive(shown);
        }
        return group.transform;
    }

    /// <summary>One prefab per PrefabPools field, each with what the code reaches on its clones.</summary>
    private static PrefabPools BuildPrefabs(Transform holder)
    {
        var pools = new PrefabPools();
        // Each public field of PrefabPools is matched by name. The Monster_ test comes first, so
        // any name containing it becomes a monster whatever else it holds.
        foreach (var field in typeof(PrefabPools).GetFields())
        {
            var name = field.Name;
            GameObject go;
            // Monster fields such as _04Monster_Conigo go through Monster, which reads the number
            // and skin from the name.
            if (name.Contains("Monster_")) go = Monster(name, holder);
            else if (name == "Knife") go = Knife(holder);
            else if (name == "Obs" || name == "Coin")
            {
                // Obstacles and coins share ObsController and differ only in tag, collider and
                // sprite.
                go = Make(name, holder, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(ObsController));
                go.tag = name == "Obs" ? Config.Obs : Config.Coin;
                var box = go.GetComponent<BoxCollider2D>();
                // The obstacle box is 1.2 tall and offset 0.6 down, so it spans from the pivot to
                // 1.2 below it. The coin's box is a 0.5 square centred on the pivot.
                box.size = name == "Obs" ? new Vector2(0.25f, 1.2f) : new Vector2(0.5f, 0.5f);
                box.offset = name == "Obs" ? new Vector2(0, -0.6f) : Vector2.zero;
                // Only the coin's collider is a trigger; the obstacle's is solid.
                box.isTrigger = name == "Coin";
                // Kinematic bodies are not moved by gravity or collisions.
                go.GetComponent<Rigidbody2D>().isKinematic = true;
                go.GetComponent<SpriteRenderer>().sprite = new Sprite(name.ToLowerInvariant());
            }
            else if (name == "Item" || name == "ItemPvp")
            {
                // Item and ItemPvp share one knife picture.
                go = Make(name, holder, typeof(Image), typeof(Animator), typeof(IconKnifeUi));
                go.GetComponent<Image>().sprite = new Sprite("item_knife");
            }
            else if (name == "CoinFx" || name == "point")
            {
                go = Make(name, holder, typeof(Image));
                go.GetComponent<Image>().sprite = new Sprite(name);
            }
            else if (name.StartsWith("FxWood"))
            {
                // FxWood effects last 1 s and the boss-fight effects 1.5 s before AutoDespawn
                // takes them back.
                go = Effect(name, holder, 1f, typeof(SkeletonAnimation), typeof(FxWood));
            }
            else if (name.StartsWith("FxFightBoss"))
            {
                go = Effect(name, holder, 1.5f, typeof(SkeletonAnimation), typeof(FxFightController));
            }
            else if (name == "Fight_turn")
            {
                // Fight_turn uses an Animator instead of a Spine renderer.
                go = Effect(name, holder, 1.5f, typeof(Animator));
            }
            else
            {
                // Any other field becomes an object holding only AutoDespawn, with a 1 s lifetime.
                go = Effect(name, holder, 1f);
            }
            // SetValue writes into the PrefabPools instance created above, which is returned once
            // every field holds its prefab.
            field.SetValue(pools, go);
        }
        return pools;
    }

    private static GameObject Effect(string name, Transform holder, float time, params Type[] components)
    {
        var go = Make(name, holder, components);
        // AutoDespawn is added after the requested components, and Time holds the lifetime passed
        // in.
        go.AddComponent<AutoDespawn>().Time = time;
        return go;
    }

    /// <summary>A target: the root carries the tag, Animator, collider and MonsterController; its
    /// first child spins (in place of the missing spin clips) and holds the Spine renderer, whose
    /// skin names the monster's element.</summary>
    private static GameObject Monster(string name, Transform holder)
    {
        // Characters 1 and 2 give the monster number: _04Monster_Conigo gives 4. A name whose two
        // characters after the first are not digits throws here.
        var number = int.Parse(name.Substring(1, 2));
        // The root has no renderer of its own; the Body child carries it.
        var root = Make(name, holder, typeof(Animator), typeof(CircleCollider2D), typeof(MonsterController));
        root.tag = Config.Monster;
        var circle = root.GetComponent<CircleCollider2D>();
        // The radius is 1.2 in local units.
        circle.radius = 1.2f;
        var body = Make("Body", root.transform, typeof(Renderer), typeof(SkeletonAnimation), typeof(BeamRotationController));
        body.GetComponent<BeamRotationController>().Direct = new Vector3(0, 0, -120);
        var skeleton = body.GetComponent<SkeletonAnimation>();
        // Example: for _04Monster_Conigo, (4 - 1) % 5 = 3 gives Fire, and the text after the first
        // underscore found from index 1 is Conigo, so the skin is Fire_Conigo.
        skeleton.initialSkinName = Elements[(number - 1) % Elements.Length] + "_" + name.Substring(name.IndexOf('_', 1) + 1);
        var monster = root.GetComponent<MonsterController>();
        // Both fields are set here, so FillReferences finds them non-null and leaves them alone.
        monster.MonsterRenderer = skeleton;
        monster.CircleCollider2D = circle;
        return root;
    }

    private static GameObject Knife(Transform holder)
    {
        var go = Make("Knife", holder, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(KnifeController));
        var box = go.GetComponent<BoxCollider2D>();
        // The knife box is the same 0.25 by 1.2 as an obstacle's, but centred on the pivot, and it
        // is not a trigger.
        box.size = new Vector2(0.25f, 1.2f);
        go.GetComponent<Rigidbody2D>().isKinematic = true;
        return go;
    }

    // ---- the generic pass ----

    private static readonly Assembly GameAssembly = typeof(GameController).Assembly;
    private static readonly Assembly EngineAssembly = typeof(Engine).Assembly;

    /// <summary>Serialized fields an inspector shows: public or [SerializeField], not static,
    /// readonly, [NonSerialized] or [HideInInspector].</summary>
    public static IEnumerable<FieldInfo> InspectorFields(Type type)
    {
        // Walks the type and its bases only while they belong to the game's assembly, so fields
        // declared on engine classes are never returned. DeclaredOnly lists each field once, at
        // the level that declares it.
        for (var t = type; t != null && t.Assembly == GameAssembly; t = t.BaseType)
        {
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                // Readonly fields and fields marked NonSerialized or HideInInspector are skipped,
                // even when public.
                if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsDefined(typeof(HideInInspector), true)) continue;
                // Private and protected fields count only when they carry SerializeField.
                if (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) yield return f;
            }
        }
    }

    /// <summary>For each game component's reference field still empty: a placeholder Sprite or
    /// AudioClip named after the field; a component of the object itself when it has one of that
    /// type (as when a designer drags it in); otherwise a child named after the field carrying
    /// the component (a GameObject field gets an Image showing a sprite of its name, and a Button
    /// as well when its name says it is one). GameController.ImagePlayer stays empty, as the
    /// inspector left it: the Google avatar fills it.</summary>
    private static void FillReferences()
    {
        foreach (var go in Engine.AllObjects)
        {
            foreach (var component in go.Components.ToList())
            {
                // Only components from the game's assembly are filled; engine components keep
                // their defaults.
                if (component.GetType().Assembly == GameAssembly) Fill(component);
            }
        }
    }

    private static void Fill(Component owner)
    {
        var fields = InspectorFields(owner.GetType()).ToList();
        // used starts with every component already stored in one of the owner's fields, so a
        // component assigned by the explicit build steps is never handed to a second field.
        var used = new HashSet<Component>(fields.Select(f => f.GetValue(owner)).OfType<Component>());
        foreach (var field in fields)
        {
            var type = field.FieldType;
            // Skips fields whose type is not a UnityEngine.Object, such as ints, strings and
            // lists, and any reference that is already set.
            if (!typeof(UnityEngine.Object).IsAssignableFrom(type) || (field.GetValue(owner) as UnityEngine.Object) != null) continue;
            if (owner is GameController && field.Name == nameof(GameController.ImagePlayer)) continue;
            object value = null;
            if (type == typeof(Sprite)) value = new Sprite(field.Name);
            else if (type == typeof(AudioClip)) value = new AudioClip(field.Name);
            else if (type == typeof(GameObject))
            {
                // Names starting with Button or Btn, such as BtnVip, get a Button on top of the
                // Image.
                var button = field.Name.StartsWith("Button") || field.Name.StartsWith("Btn");
                value = button ? Picture(field.Name, owner.transform, typeof(Button)) : Picture(field.Name, owner.transform);
            }
            else if (type == typeof(Transform)) value = Make(field.Name, owner.transform).transform;
            else if (typeof(Component).IsAssignableFrom(type) && type.Assembly == EngineAssembly)
            {
                // A component on the owner's own object is reused when it matches the field type,
                // is not the owner itself and no other field holds it. For example, PanelCheat's
                // Animator fills an Animator field on PanelCheatController.
                var own = owner.gameObject.Components.FirstOrDefault(c => type.IsInstanceOfType(c) && c != owner && !used.Contains(c));
                if (own != null) value = own;
                else if (!type.IsAbstract)
                {
                    // Otherwise a child named after the field carries a new component. For
                    // abstract types nothing is created and the field stays null.
                    var child = Make(field.Name, owner.transform);
                    // A Button child gets an Image first, so the button has a graphic.
                    if (type == typeof(Button)) child.AddComponent<Image>();
                    value = child.AddComponent(type);
                }
                // Marked as used, so a second field of the same type on this owner gets a
                // different component.
                if (value != null) used.Add((Component)value);
            }
            if (value != null) field.SetValue(owner, value);
        }
    }
}
