// The host's part of a scene file: builds, in code, the objects and references the editor scene
// would hold, as blank placeholders with no art. GUI rects are on the 800x480 layout.
using System;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Build is the only public entry; each private helper creates one object or component and returns
/// it, so calls nest, as in Add&lt;UISprite&gt;(Obj(...)).
/// </summary>
public static class Scene
{
    /// <summary>
    /// Space-separated name:length entries in seconds, read by Clips; reload:2 makes a clip named
    /// reload lasting 2.
    /// </summary>
    const string GunClips = "idle:1 reload:2 draw:0.8 shoot1:0.5 shootfast:0.3 shoot_empty:0.3 pullpin:1 throw:0.6 deploy:0.8";
    /// <summary>
    /// Entries without :length, such as walk_free, get Clips' default length of 1; the reload clips
    /// are 2 long and the die clips 1.5.
    /// </summary>
    const string GangsterClips = "walk_free idle_stand_free1 idle_stand_free2 walk_free_AK47 run_AK47 run_ShotGun " +
        "idle_crouch_AK47 idle_stand_AK47 hide_stand_idle_AK47 idle_crouch_ShotGun idle_stand_ShotGun hide_stand_idle_ShotGun " +
        "hide_stand_walk_ShotGun hide_stand_walk_AK47 walk_shootfront_AK47 run_shootfront_AK47 stand_shootfront_AK47 " +
        "crouch_shootfront_AK47 walk_shootfront_ShotGun run_shootfront_ShotGun stand_shootfront_ShotGun crouch_shootfront_ShotGun " +
        "walk_shootup_Ak47 run_shootup_AK47 stand_shootup_AK47 crouch_shootup_Ak47 walk_shootup_ShotGun run_shootup_ShotGun " +
        "stand_stootup_ShotGun crouch_shootup_ShotGun run_reload_AK47:2 stand_reload_AK47:2 crouch_reload_AK47:2 " +
        "run_reload_ShotGun:2 stand_reload_ShotGun:2 crouch_reload_ShotGun:2 die_crouch_AK47:1.5 die_crouch_ShotGun:1.5 " +
        "die_frontdown:1.5 die_backdown:1.5 die_leftdown:1.5 die_rightdown:1.5";

    /// <summary>
    /// Parent may be a Transform or a GameObject; any other Object type makes the cast throw, and a
    /// null parent leaves the object at the top level.
    /// </summary>
    static GameObject Obj(string name, Object parent, float x = 0, float y = 0, float z = 0, string tag = null)
    {
        var go = new GameObject(name);
        if (tag != null) go.tag = tag;
        if (parent) go.transform.parent = parent as Transform ?? ((GameObject)parent).transform;
        // Set after parenting, so x, y, z are relative to the parent: View at y 1.6 under _Player
        // sits 1.6 above the player's origin.
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static T Add<T>(GameObject go) where T : Component => go.AddComponent<T>();

    static GUITexture Tex(string name, GameObject parent, float x, float y, float w, float h)
    {
        // Every texture is tagged GUI and placed only through pixelInset.
        var t = Add<GUITexture>(Obj(name, parent, tag: "GUI"));
        t.pixelInset = new Rect(x, y, w, h);
        return t;
    }

    static UILabel Label(string name, GameObject parent, string text = "")
    {
        var l = Add<UILabel>(Obj(name, parent));
        l.text = text;
        return l;
    }

    static UISlider Slider(string name, GameObject parent, GameObject receiver, string function, float value)
    {
        var s = Add<UISlider>(Obj(name, parent));
        s.sliderValue = value; s.eventReceiver = receiver; s.functionName = function;
        return s;
    }

    static UIInput Input(string name, GameObject parent, string text)
    {
        var i = Add<UIInput>(Obj(name, parent));
        // The label is a child named after the input plus Label, e.g. MedkitCountLabel, and holds
        // the starting text; the host's type command writes to this label.
        i.label = Label(name + "Label", i.gameObject, text);
        return i;
    }

    static GameObject Button(string name, GameObject parent)
    {
        var b = Obj(name, parent);
        Add<BtnClick>(b);
        // The sprite name equals the object name, so Show prints a button as, for example, OkBtn
        // [OkBtn].
        Add<UISprite>(b).spriteName = name;
        return b;
    }

    /// <summary>
    /// Deactivates the object and all its children and returns the same object, so a call can be
    /// wrapped inline.
    /// </summary>
    static GameObject Hidden(GameObject go) { go.SetActiveRecursively(false); return go; }

    static Animation Clips(GameObject go, string clips, float length = 1)
    {
        var a = Add<Animation>(go);
        // Each entry is split at the colon, and with no colon the length argument is used:
        // shoot1:0.5 adds shoot1 of length 0.5.
        foreach (var c in clips.Split(' ')) { var p = c.Split(':'); a.AddClip(p[0], p.Length > 1 ? float.Parse(p[1]) : length); }
        return a;
    }

    /// <summary>Fills every AudioClip field of a sound controller with a blank clip named after it.</summary>
    static void Sounds(Component c)
    {
        // GetFields with no flags returns public fields only, so other AudioClip fields stay
        // unset; each single clip is named after its field.
        foreach (var f in c.GetType().GetFields().Where(f => f.FieldType == typeof(AudioClip))) f.SetValue(c, new AudioClip(f.Name, 1));
        // Arrays get two clips, named after the field with 0 and 1 added, so a field F gets F0 and
        // F1.
        foreach (var f in c.GetType().GetFields().Where(f => f.FieldType == typeof(AudioClip[])))
            f.SetValue(c, Enumerable.Range(0, 2).Select(i => new AudioClip(f.Name + i, 1)).ToArray());
    }

    static GameObject Effect(string name, float duration)
    {
        var e = Obj(name, null);
        Add<ParticleSystem>(e);
        Add<DestroyEffect>(e).duration = duration;
        // The parentless object with its particle system and duration goes to Engine.Prefab, and
        // the caller keeps what that returns.
        return Engine.Prefab(e);
    }

    /// <summary>
    /// All count textures share one rect and are named name0 to name(count-1); callers move them
    /// afterwards where needed.
    /// </summary>
    static GUITexture[] Row(string name, GameObject parent, int count, float x, float y, float w, float h) =>
        Enumerable.Range(0, count).Select(i => Tex(name + i, parent, x, y, w, h)).ToArray();

    public static void Build()
    {
        // The root carries every game controller, and each controller's object fields are filled
        // further down.
        var root = Obj("GameSniper", null);
        var gsc = Add<GameSoundController>(root); Sounds(gsc);
        Sounds(Add<GameSoundController2>(root));
        var adjust = Add<AdjustGui>(root);
        var manager = Add<GangsterManagerS>(root);
        var play = Add<Play>(root);
        var store = Add<Store>(root);
        var menu = Add<MenuSniper>(root);
        var msg = Add<Msg>(root);
        var notice = Add<ShowMessage>(root);
        var blood = Add<EnemyBlood>(root);
        Add<FingerEvent>(root);
        var sniper = Add<GameSniper>(root);

        // The player, its view, camera and guns.
        var playerObj = Obj("_Player", null);
        var player = Add<Player>(playerObj);
        Add<CharacterController>(playerObj);
        // The sphere centred 1.2 up with radius 0.6 covers heights 0.6 to 1.8.
        var body = Add<SphereCollider>(playerObj); body.center = new Vector3(0, 1.2f, 0); body.radius = 0.6f;
        // The camera, shootPos and Guns hang under View, so they move and turn with it.
        var view = Obj("View", playerObj, 0, 1.6f, 0);
        var cam = Obj("MainCamera", view, tag: "MainCamera");
        Add<Camera>(cam); Add<CameraShake>(cam);
        Obj("CameraSight", view); Obj("CameraMain", view);
        Obj("towardto", playerObj, 0, 1.2f, 0);
        // Relative to View: 0.2 right, 0.2 down and 0.5 ahead, so 1.4 above the player's origin.
        var shootPos = Obj("shootPos", view, 0.2f, -0.2f, 0.5f);
        var guns = Obj("Guns", view, 0.2f, -0.3f, 0.4f);
        sniper.player = player; sniper.view = view;
        // Eight guns, Gun0 to Gun7, one for each entry of GameData's eight-entry gun arrays; each
        // is hidden once built.
        sniper.guns = Enumerable.Range(0, 8).Select(i =>
        {
            var gun = Obj("Gun" + i, guns);
            Clips(gun, GunClips);
            var mesh = Obj("Sniper", gun); Add<Renderer>(mesh); // the model that the scope hides
            Add<SniperAnim>(gun).gun = mesh;
            // Guns 0 to 5 get a GunSoundController with no clips set; guns 6 and 7 get a
            // DeagleSoundController whose AudioClip fields Sounds fills.
            if (i < 6) Add<GunSoundController>(gun); else Sounds(Add<DeagleSoundController>(gun));
            return Hidden(gun);
        }).ToArray();
        player.playerController = view; player.gunObject = guns; player.shootPos = shootPos.transform;
        player.fireEffect = Obj("FireEffect", shootPos); Add<ParticleSystem>(player.fireEffect);
        player.hitWallEffect = Effect("HitWallEffect", 1);
        player.bleedEffect = Effect("BleedEffect", 1);
        // -1 has every bit set, so the mask takes in every layer.
        player.layerMask = -1;
        // Arm0 and Arm1 are made at the top level with one shared rect and handed over as prefabs.
        player.armGuiTextureObjs = new[] { "Arm0", "Arm1" }.Select(n =>
        {
            var arm = Obj(n, null); Add<GUITexture>(arm).pixelInset = new Rect(350, 190, 100, 100);
            return Engine.Prefab(arm);
        }).ToArray();
        var bomb = Obj("Bomb", null);
        Add<Bomb>(bomb).bombBz = Effect("BombBlast", 1);
        Add<Rigidbody>(bomb).mass = 3;
        Add<Renderer>(bomb);
        player.bomb = Engine.Prefab(bomb);

        // Menu page.
        var menuPage = Obj("MenuPage", null);
        menu.settingTexture = Tex("Setting", menuPage, 740, 410, 50, 50);
        // SoundOpen and SoundClose share one rect, so they overlap on screen.
        menu.soundOpenTexture = Tex("SoundOpen", menuPage, 680, 410, 50, 50);
        menu.soundCloseTexture = Tex("SoundClose", menuPage, 680, 410, 50, 50);
        menu.addMedicalTexture = Tex("AddMedical", menuPage, 300, 420, 40, 40);
        menu.addCoinsTexture = Tex("AddCoins", menuPage, 500, 420, 40, 40);
        menu.medicalCount = Label("MenuMedicalCount", menuPage);
        menu.coinsCount = Label("MenuCoinsCount", menuPage);
        // Three tiles 180 wide with 30 px between them: x 100, 310 and 520.
        menu.mapsTexture = new[] { Tex("Map1", menuPage, 100, 180, 180, 120), Tex("Map2", menuPage, 310, 180, 180, 120), Tex("Map3", menuPage, 520, 180, 180, 120) };
        menu.switchWeaponsTexture = Tex("SwitchWeapons", menuPage, 680, 20, 100, 60);
        // All eight MenuGun textures share the rect at x 680, y 90.
        menu.gunsTexture = Row("MenuGun", menuPage, 8, 680, 90, 100, 50);
        menu.modeTexture = Tex("Mode", menuPage, 20, 20, 100, 60);
        menu.modeLevel = Label("ModeLevel", menuPage, "level mode").gameObject;
        menu.modeNoLevel = Label("ModeCustom", menuPage, "custom mode").gameObject;
        menu.lbGameObject = Button("LbBtn", menuPage);
        // menuObj is the array that Play and Store share further down; mainGameObj is empty.
        menu.menuObj = new[] { menuPage }; menu.mainGameObj = new GameObject[0];

        // Store page and its panels.
        var storePage = Obj("StorePage", null);
        store.backTexture = Tex("StoreBack", storePage, 10, 420, 50, 50);
        store.playTexture = Tex("StorePlay", storePage, 690, 10, 100, 60);
        store.tabBgTexture = Tex("TabBg", storePage, 100, 420, 120, 50);
        // Tabs step 130 px: x 100, 230, 360 and 490, each 120 wide with 10 px gaps; TabBg lies on
        // the first tab.
        store.tabsTexture = new[] { "TabCoins", "TabWeapons", "TabMedical", "TabSetting" }.Select((n, i) => Tex(n, storePage, 100 + 130 * i, 420, 120, 50)).ToArray();
        store.medicalCount = Label("StoreMedicalCount", storePage);
        store.coinsCount = Label("StoreCoinsCount", storePage);

        var setting = Obj("StoreSetting", storePage);
        store.modeBgTexture = Tex("ModeSwitch", setting, 300, 330, 200, 50);
        store.modeTexture = Tex("ModeKnob", setting, 300, 330, 100, 50);
        store.reduceGTexture = Tex("ReduceEnemies", setting, 240, 250, 50, 50);
        store.addGTexture = Tex("AddEnemies", setting, 560, 250, 50, 50);
        store.gCount = Label("EnemyCount", setting);
        // Both sliders start at 0 and name root as receiver, with OnSensitivity and
        // OnTerroristsIntelligent as the functions.
        store.sensitivity = Slider("Sensitivity", setting, root, "OnSensitivity", 0);
        store.sensitivityLabel = Label("SensitivityLabel", setting);
        store.gIntelligent = Slider("Intelligence", setting, root, "OnTerroristsIntelligent", 0);
        store.gIntelligentLabel = Label("IntelligenceLabel", setting);

        var medical = Obj("StoreMedical", storePage);
        store.reduceMTexture = Tex("ReduceMedkits", medical, 240, 250, 50, 50);
        store.addMTexture = Tex("AddMedkits", medical, 560, 250, 50, 50);
        store.mCount = Input("MedkitCount", medical, "1");
        store.buyMTexture = Tex("BuyMedkits", medical, 350, 120, 100, 50);
        store.mNeedCoins = Label("MedkitCost", medical, "100");
        store.upGradeDTexture = Tex("UpgradeDefense", medical, 600, 120, 120, 50);
        store.defense = Label("Defense", medical);

        var weapons = Obj("StoreWeapons", storePage);
        // Even indices move to x 180 and odd ones to 440, so 0 and 1 stand side by side at y 200,
        // as do 2 and 3, and so on.
        store.weaponsTexture = Row("Weapon", weapons, 8, 180, 200, 200, 100).Select((t, i) => { t.pixelInset.x = i % 2 == 0 ? 180 : 440; return t; }).ToArray();
        store.bulletCount1 = Label("ClipCount1", weapons); store.bulletCount2 = Label("ClipCount2", weapons);
        store.buyAndUseGun1 = Label("GunPrice1", weapons); store.buyAndUseGun2 = Label("GunPrice2", weapons);
        store.buyGun1Obj = Label("BuyGun1", weapons, "buy").gameObject; store.buyGun2Obj = Label("BuyGun2", weapons, "buy").gameObject;
        store.useGun1Obj = Add<UISprite>(Obj("UseGun1", weapons)); store.useGun2Obj = Add<UISprite>(Obj("UseGun2", weapons));
        store.unlockTexture1 = Obj("Locked1", weapons); store.unlockTexture2 = Obj("Locked2", weapons);
        store.shiyuanObj = Label("GoldAwpOffer", weapons, "pay to unlock").gameObject;
        store.bullet = Tex("BulletIcon", weapons, 380, 330, 40, 40);
        store.bomb = Tex("BombIcon", weapons, 380, 330, 40, 40);
        var weaponButtons = Obj("StoreWeaponButtons", storePage);
        store.preTexture = Tex("PrevPage", weaponButtons, 110, 200, 50, 80);
        store.nextTexture = Tex("NextPage", weaponButtons, 640, 200, 50, 80);
        store.buyAndUseGunBtnTexture1 = Tex("BuyOrEquip1", weaponButtons, 200, 140, 140, 50);
        store.buyAndUseGunBtnTexture2 = Tex("BuyOrEquip2", weaponButtons, 460, 140, 140, 50);
        store.buyBulletBtnTexture1 = Tex("BuyClips1", weaponButtons, 200, 80, 80, 40);
        store.buyBulletBtnTexture2 = Tex("BuyClips2", weaponButtons, 460, 80, 80, 40);
        // Each wraps the BuyClips texture object of its side in a one-element array.
        store.buyBulletGun1 = new[] { store.buyBulletBtnTexture1.gameObject };
        store.buyBulletGun2 = new[] { store.buyBulletBtnTexture2.gameObject };

        var coins = Obj("StoreCoins", storePage);
        store.coins1Texture = Tex("Coins1", coins, 100, 200, 120, 120);
        store.coins2Texture = Tex("Coins2", coins, 250, 200, 120, 120);
        store.coins3Texture = Tex("Coins3", coins, 400, 200, 120, 120);
        store.coins4Texture = Tex("Coins4", coins, 550, 200, 120, 120);

        var bullets = Obj("StoreBuyBullets", storePage);
        store.closeTexture = Tex("CloseClips", bullets, 600, 330, 50, 50);
        store.reduceTexture = Tex("ReduceClips", bullets, 250, 220, 50, 50);
        store.addTexture = Tex("AddClips", bullets, 500, 220, 50, 50);
        store.buyTexture = Tex("BuyClips", bullets, 350, 120, 100, 50);
        store.buyBulletCount = Input("ClipsToBuy", bullets, "1");
        store.gunBulletPrice = Label("ClipPrice", bullets);
        store.needCoins = Label("ClipsCost", bullets);
        store.bullet2 = Tex("BulletIcon2", bullets, 300, 300, 40, 40);
        store.bomb2 = Tex("BombIcon2", bullets, 300, 300, 40, 40);

        // storeWeapons holds two objects, the panel and its button group; the other panels hold
        // one each.
        store.storeSetting = new[] { setting }; store.storeMedical = new[] { medical };
        store.storeWeapons = new[] { weapons, weaponButtons }; store.storeCoins = new[] { coins };
        store.storeBuyBullets = new[] { bullets };
        // Maps 1 to 3 are built as prefabs, and Map(n) tags each map's points with n.
        store.maps = Enumerable.Range(1, 3).Select(Map).ToArray();

        // Play page (the HUD).
        var playPage = Obj("PlayPage", null);
        play.backTexture = Tex("PlayBack", playPage, 10, 420, 50, 50);
        play.hideTexture = Tex("Hide", playPage, 740, 220, 50, 50);
        play.noHideTexture = Tex("NoHide", playPage, 740, 220, 50, 50);
        play.medicalTexture = Tex("UseMedkit", playPage, 20, 100, 50, 50);
        play.switchTexture = Tex("SwitchWeapon", playPage, 740, 340, 50, 50);
        play.clipTexture = Tex("BuyClipsHud", playPage, 20, 180, 50, 50);
        play.gunsTexture = Row("PlayGun", playPage, 8, 100, 10, 100, 40);
        play.gunClip = Label("Ammo", playPage);
        play.medicalCount = Label("Medkits", playPage);
        play.coinsCount = Label("Coins", playPage);
        play.level = Label("Level", playPage);
        play.levelTexture = Tex("LevelIcon", playPage, 350, 440, 100, 30);
        // Life starts full at 1 and has no receiver; Zoom starts at 0.5 and names DoCameraFovS on
        // root.
        play.bloodValue = Slider("Life", playPage, null, null, 1);
        play.bloodV = Label("LifeLabel", playPage);
        play.cameraFovS = Slider("Zoom", playPage, root, "DoCameraFovS", 0.5f);
        // These four textures are stored in no field, so only a lookup by name, like the host's
        // tap, reaches them; Sight covers the whole 800x480 layout.
        Tex("FireButton", playPage, 680, 40, 100, 100);
        Tex("Reload", playPage, 560, 40, 80, 60);
        Tex("SwitchShoot", playPage, 680, 160, 60, 60);
        Tex("Sight", playPage, 0, 0, 800, 480);
        // Guide has no parent, so it is not under PlayPage.
        play.gameDesc = Label("Guide", null, "drag to aim, tap fire to shoot").gameObject;
        // Chained assignment gives Play and Store one shared array, so an element changed through
        // one is seen by the other; the same holds for menuObjs and all three storeObjs fields.
        play.playObjs = store.playObjs = new[] { playPage };
        play.menuObjs = store.menuObjs = menu.menuObj;
        play.storeObjs = store.storeObjs = menu.storeObj = new[] { storePage };

        // Dialogs; the close button lies on the dialog's background.
        var msgAll = Obj("MsgAll", null);
        msg.msgAll = msgAll;
        msg.msgBg = Obj("MsgBg", msgAll);
        // CloseBtn is a child of MsgBg, not of MsgAll.
        msg.closeBtn = Button("CloseBtn", msg.msgBg);
        msg.jihuo = Label("ActivateDesc", msgAll, "activate the full game").gameObject;
        msg.map2desc = Label("Map2Desc", msgAll, "map 2 is locked").gameObject;
        msg.map3desc = Label("Map3Desc", msgAll, "map 3 is locked").gameObject;
        msg.openBtn = Button("Open", msgAll);
        msg.okBtn = Button("OkBtn", msgAll);
        msg.okLabel = Label("OkLabel", msgAll, "OK").gameObject;
        msg.lbDesc = Label("GiftDesc", msgAll, "gift pack").gameObject;
        msg.lbBtn = Button("Buy", msgAll);
        msg.successObj = Label("LevelPassed", msgAll, "level passed").gameObject;
        msg.successCObj = Label("CustomPassed", msgAll, "all enemies down").gameObject;
        msg.successFail = Label("Failed", msgAll, "you died").gameObject;

        // Notices.
        var notices = Obj("Notice", null);
        notice.guiText = Label("NoticeText", notices);
        // Each notice but NoticeText is deactivated right away.
        notice.noCoins = Hidden(Label("NoCoins", notices, "not enough coins").gameObject);
        notice.inputNoZero = Hidden(Label("InputNoZero", notices, "enter a number above 0").gameObject);
        notice.buySuccess = Hidden(Label("BuySuccess", notices, "bought").gameObject);
        notice.buyClipTip = Hidden(Label("BuyClipTip", notices, "no clips left: buy some").gameObject);
        notice.gameActivate = Hidden(Label("GameActivated", notices, "game activated").gameObject);
        notice.lbOk = Hidden(Label("GiftBought", notices, "gift pack bought").gameObject);

        // Enemy health bar, kill message and wave banner.
        blood.enemyBlood = Slider("EnemyBlood", null, null, null, 1);
        blood.enemyBloodS = Slider("EnemyBloodS", null, null, null, 1);
        // With no parent the local position is also the world position, (400, 300, 0); the wave
        // banner starts at x -200.
        blood.enemyMsgObj = Obj("KillMsg", null, 400, 300);
        blood.enemyMsg = Label("KillMsgText", blood.enemyMsgObj);
        blood.headshotObj = Label("Headshot", blood.enemyMsgObj, "headshot").gameObject;
        blood.addbloodObj = Label("LifeRefilled", blood.enemyMsgObj, "+life").gameObject;
        blood.enemyMsgSObj = Obj("KillMsgS", null, 400, 300);
        blood.enemyMsgS = Label("KillMsgTextS", blood.enemyMsgSObj);
        blood.headshotsObj = Label("HeadshotS", blood.enemyMsgSObj, "headshot").gameObject;
        blood.addbloodsObj = Label("LifeRefilledS", blood.enemyMsgSObj, "+life").gameObject;
        blood.waveobj = Obj("Wave", null, -200, 300);
        blood.wave = Label("WaveLabel", blood.waveobj);

        // Ten GUI roots are listed, and only MenuPage is in the first-show list.
        adjust.guiObjects = new[] { menuPage, storePage, playPage, play.gameDesc, msgAll, blood.enemyBlood.gameObject, blood.enemyBloodS.gameObject, blood.enemyMsgObj, blood.enemyMsgSObj, blood.waveobj };
        adjust.guiObjectsFirstShow = new[] { menuPage };
        // The manager gets the prefab's Transform, not a placed instance.
        manager.gangster = Gangster().transform;
    }

    static GameObject Map(int n)
    {
        // Tagged MAP; its points carry the map number, e.g. Map2 gets PlayerPos2, GangstersPoint2
        // and GangstersHidePoint2.
        var map = Obj("Map" + n, null, tag: "MAP");
        Obj("PlayerPos", map, 0, 0, 0, "PlayerPos" + n);
        Obj("PlayerHidePos", map, 0, 0, -2, "PlayerHidePos" + n);
        // Rows are {x, z} with y 0: six spawn points 14 to 20 ahead, spread from x -6 to 6.
        float[,] spawn = { { -6, 14 }, { -2, 16 }, { 2, 16 }, { 6, 14 }, { -4, 20 }, { 4, 20 } };
        for (int i = 0; i < spawn.GetLength(0); i++) Obj("GangstersPoint", map, spawn[i, 0], 0, spawn[i, 1], "GangstersPoint" + n);
        // Four hide points lie further out, at z 18 and 24.
        float[,] cover = { { -8, 18 }, { 8, 18 }, { -3, 24 }, { 3, 24 } };
        for (int i = 0; i < cover.GetLength(0); i++) Obj("GangstersHidePoint", map, cover[i, 0], 0, cover[i, 1], "GangstersHidePoint" + n);
        // The medkit carries the plain Medical tag, with no map number.
        var medical = Obj("Medical", map, 3, 0.5f, 8, "Medical");
        Add<Medical>(medical); Add<Renderer>(medical); Add<SphereCollider>(medical).radius = 0.4f;
        var wall = Obj("Wall", map, -6, 1.5f, 10);
        // A 4 by 3 by 0.5 box around (-6, 1.5, 10) spans x -8 to -4 and heights 0 to 3.
        Add<Renderer>(wall); Add<BoxCollider>(wall).size = new Vector3(4, 3, 0.5f);
        return Engine.Prefab(map);
    }

    static GameObject Gangster()
    {
        var g = Obj("Gangster", null, tag: "Gangsters");
        Add<CharacterController>(g);
        Add<NavMeshAgent>(g);
        Clips(g, GangsterClips);
        var s = Add<GangsterS>(g);
        Add<GangsterSoundControllerS>(g);
        Add<GangsterAnimS>(g);
        s.ak47Obj = Obj("AK47", g);
        // The gun objects sit at the gangster's origin, so both shoot points are 1.3 up and 0.2 to
        // the side.
        s.ak47ShootPos = Obj("AK47ShootPos", s.ak47Obj, 0.2f, 1.3f, 0.1f).transform;
        s.shotGunObj = Obj("ShotGun", g);
        s.shotGunShootPos = Obj("ShotGunShootPos", s.shotGunObj, 0.2f, 1.3f, 0.1f).transform;
        s.bfObj = Obj("Skin", g, 0, 1, 0); Add<Renderer>(s.bfObj);
        // The head sphere at 1.95 with radius 0.15 spans 1.8 to 2.1 and meets the top of the body
        // box, which is centred at 1 and 1.6 high, so it spans 0.2 to 1.8.
        s.headObj = Obj("Head", g, 0, 1.95f, 0, "GangsterHead");
        Add<Renderer>(s.headObj); Add<SphereCollider>(s.headObj).radius = 0.15f;
        Add<BoxCollider>(Obj("Body", g, 0, 1, 0, "GangsterBody")).size = new Vector3(0.7f, 1.6f, 0.5f);
        s.fireEffect = Obj("GangsterFire", g, 0.2f, 1.3f, 0.4f); Add<ParticleSystem>(s.fireEffect);
        return Engine.Prefab(g);
    }
}
