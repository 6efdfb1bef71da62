/*
 * Builds every scene's objects in code and hands each builder to Engine under its scene name;
 * Program calls Register before it loads the first scene. Small helpers create named objects under
 * a parent, add components, labels and named assets, and record in onToggle what each toggle runs,
 * which Program's toggle command looks up. One GameData object is shared by every main-menu and
 * level build. Both story scenes use the same level builder, so a built level differs only by what
 * the stored preferences say.
 */
using System;
using System.Collections.Generic;
using SWS;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scenes in code, wired as the editor's scenes would wire them: blank
/// placeholders stand for art and sound. Build order: the splash, the main menu, the two stories.
/// </summary>
public static class Scenes
{
    /// <summary>What each toggle is bound to, as a scene binds a toggle's value-changed event.</summary>
    public static readonly Dictionary<Toggle, Action> onToggle = new Dictionary<Toggle, Action>();
    /// <summary>The splash's inspector choices that a tester may change before a start.</summary>
    public static Splash.IAP iap = Splash.IAP.HaveIAP;
    /// <summary>
    /// Read only inside BuildSplash, together with iap and adMode, so a change affects only
    /// splashes built after it.
    /// </summary>
    public static bool deleteAllWhenStart;
    public static AdsManager.AdMode adMode = AdsManager.AdMode.TestMode;
    /// <summary>
    /// Created once, when the class is first used, and given to the level select, gear selection,
    /// game state and objective of every build, so each scene sees the same prices and level
    /// tables.
    /// </summary>
    static readonly GameData gameData = ScriptableObject.CreateInstance<GameData>();
    static bool registered;

    public static void Register()
    {
        // A second call returns here, so AddScene runs once for each of the four names.
        if (registered) return;
        registered = true;
        Engine.AddScene("Splash", BuildSplash);
        Engine.AddScene("MainMenu", BuildMainMenu);
        // Both stories get the same tree; GameStateManager picks story one's or story two's tables
        // by PlayerPrefsManager.GetMap() at run time.
        Engine.AddScene("StoryOne_Levels", BuildLevel);
        Engine.AddScene("StoryTwo_Levels", BuildLevel);
    }

    /// <summary>
    /// With active false the object starts hidden; its children then count as inactive in the
    /// hierarchy too, so Program leaves them off the screen until the object is opened.
    /// </summary>
    static GameObject Go(string name, GameObject parent = null, bool active = true)
    {
        var g = new GameObject(name);
        // Without a parent the object stays at the scene root.
        if (parent != null) g.transform.SetParent(parent.transform);
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// The component is added after Go has set the active state, so it lands on an object already
    /// shown or hidden as asked.
    /// </summary>
    static T Add<T>(string name, GameObject parent, bool active = true) where T : Component =>
        Go(name, parent, active).AddComponent<T>();

    /// <summary>
    /// With the default empty text, Program lists the label only by name and prints no line for it.
    /// </summary>
    static Text Label(string name, GameObject parent, string text = "")
    {
        Text t = Add<Text>(name, parent);
        t.text = text;
        return t;
    }

    /// <summary>
    /// Only the name is set; Program prints a renderer's material by this name.
    /// </summary>
    static T Asset<T>(string name) where T : UnityEngine.Object, new() => new T { name = name };

    /// <summary>
    /// Names are numbered from 1: ("Gun Skin", 3) gives "Gun Skin 1", "Gun Skin 2" and "Gun Skin
    /// 3".
    /// </summary>
    static T[] Assets<T>(string name, int count) where T : UnityEngine.Object, new()
    {
        var all = new T[count];
        for (int i = 0; i < count; i++) all[i] = Asset<T>(name + " " + (i + 1));
        return all;
    }

    static Toggle Toggle(string name, GameObject parent, Action bound)
    {
        Toggle t = Add<Toggle>(name, parent);
        // Program's toggle command flips isOn before calling this entry, so the bound action
        // already sees the new value; a tapped toggle with no entry would fail the dictionary
        // lookup.
        onToggle[t] = bound;
        return t;
    }

    static InfoDialoge Info(GameObject parent)
    {
        InfoDialoge info = Add<InfoDialoge>("Info Dialoge", parent);
        // The panel starts hidden and holds the text, so a message shows only once something turns
        // the panel on.
        info.infoDialogeMenu = Go("Info Panel", info.gameObject, false);
        info.infoText = Label("Info Text", info.infoDialogeMenu);
        return info;
    }

    static PurchasingPanel Store(GameObject parent)
    {
        // The store starts hidden; PurchasingPanel.InitProduct fills both texts and turns it on,
        // and BuyButton or CloseButton turns it off.
        PurchasingPanel store = Add<PurchasingPanel>("Store Panel", parent, false);
        store.titleText = Label("Store Title", store.gameObject);
        store.messageText = Label("Store Message", store.gameObject);
        return store;
    }

    /// <summary>
    /// An Image prints its fill only while below 1, so the radial shows no line until its fill
    /// drops.
    /// </summary>
    static (Image radial, Text text) Loading(GameObject screen) =>
        (Add<Image>("Loading Radial", screen), Label("Loading Text", screen));

    static void BuildSplash()
    {
        GameObject canvas = Go("Splash Canvas");
        Splash splash = canvas.AddComponent<Splash>();
        splash.iap = iap;
        splash.deleteAllWhenStart = deleteAllWhenStart;
        // Inspector values set as the scene would set them; the splash's use of them is its own.
        splash.startDelay = 3;
        splash.startingScore = 100;

        // The ads manager and the store object are made as prefabs and handed to the splash rather
        // than placed in the scene; PurchingProduct keeps only its first instance across loads.
        GameObject adsPrefab = Engine.Prefab(new GameObject("AdsManager"));
        AdsManager ads = adsPrefab.AddComponent<AdsManager>();
        ads.adMode = adMode;
        ads.androidAppId = "LIVE_APP_ID";
        ads.androidBanner = "LIVE_BANNER_ID";
        ads.androidInterstitial = "LIVE_INTERSTITIAL_ID";
        ads.androidRewardVideo = "LIVE_REWARDED_VIDEO_ID";
        ads.fbAndroidBanner = "FB_BANNER_ID";
        ads.fbAndroidInterstitial = "FB_INTERSTITIAL_ID";
        ads.fbAndroidRewardVideo = "FB_REWARDED_VIDEO_ID";
        splash.adsManager = adsPrefab;
        GameObject inAppPrefab = Engine.Prefab(new GameObject("InApp"));
        inAppPrefab.AddComponent<PurchingProduct>();
        splash.inApp = inAppPrefab;

        splash.purchaingDia = Store(canvas);
        // The no-ads panel is the store panel itself, so opening or closing either shows or hides
        // the same object.
        splash.noAdsPanel = splash.purchaingDia.gameObject;
        splash.noAdsButton = Go("No Ads Button", canvas, false);
        splash.gdprPanel = Go("GDPR Panel", canvas, false);
        Label("GDPR Text", splash.gdprPanel, "Can we show you ads that fit your interests?");
        splash.infoDialoge = Info(canvas);
        // The loading radial and text are children of this hidden screen, so they appear only with
        // it.
        splash.loadingScreen = Go("Loading Screen", canvas, false);
        (splash.loadingRadial, splash.loadingText) = Loading(splash.loadingScreen);
        // A root object outside the canvas; UnityAnalyticsScript keeps the first one alive across
        // scene loads and destroys later copies.
        Go("Analytics").AddComponent<UnityAnalyticsScript>();
    }

    /// <summary>
    /// Three waypoints 10 apart along z at height 2: Path("Path 1A", env, 10) gives (10,2,0),
    /// (10,2,10) and (10,2,20), all children of the environment and hidden with it.
    /// </summary>
    static PathManager Path(string name, GameObject environment, float x)
    {
        PathManager path = Add<PathManager>(name, environment);
        path.waypoints = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            path.waypoints[i] = Go("Waypoint " + (i + 1), path.gameObject).transform;
            path.waypoints[i].position = new Vector3(x, 2, i * 10);
        }
        return path;
    }

    static void BuildMainMenu()
    {
        GameObject menu = Go("Main Menu");
        MainMenu2 background = menu.AddComponent<MainMenu2>();
        background.cam = Add<splineMove>("Menu Camera", menu);
        // Both environments start hidden, each holding its own two paths.
        background.environments = new[] { Go("Environment 1", menu, false), Go("Environment 2", menu, false) };
        background.pathsEnvironment_1 = new[] { Path("Path 1A", background.environments[0], 10), Path("Path 1B", background.environments[0], 20) };
        background.pathsEnvironment_2 = new[] { Path("Path 2A", background.environments[1], 30), Path("Path 2B", background.environments[1], 40) };

        GameObject canvas = Go("Menu Canvas");
        // One info dialog and one store are shared by the top bar, the level select and the gear
        // selection.
        InfoDialoge info = Info(canvas);
        PurchasingPanel store = Store(canvas);
        AudioSource buttonSound = Add<AudioSource>("Button Sound", canvas);
        AudioSource music = Add<AudioSource>("Music", canvas);

        TopBarScript topBar = Add<TopBarScript>("Top Bar", canvas);
        topBar.nameText = Label("Name", topBar.gameObject);
        topBar.cashText = Label("Cash", topBar.gameObject);
        topBar.noAdButton = Go("Top Bar No Ads Button", topBar.gameObject);
        topBar.infoDia = info;
        topBar.purchaingDia = store;

        GameObject levelScreen = Go("Level Select", canvas);
        // The level select starts shown and the gear selection hidden, on the same canvas.
        GameObject gearScreen = Go("Gear Selection", canvas, false);
        LevelSelect levels = levelScreen.AddComponent<LevelSelect>();
        GearSelection gear = gearScreen.AddComponent<GearSelection>();
        levels.gameData = gameData;
        levels.gearSelection = gear;
        levels.modeSelection = Go("Mode Page", levelScreen, false);
        Label("Mode Text", levels.modeSelection, "Choose a story");
        levels.storyOne = Go("Story One Page", levelScreen, false);
        levels.storyTwo = Go("Story Two Page", levelScreen, false);
        levels.levelsOfStoryOne = LevelButtons("Story One Level", levels.storyOne);
        levels.levelsOfStoryTwo = LevelButtons("Story Two Level", levels.storyTwo);
        levels.selectedImg = Asset<Sprite>("Selected");
        levels.defaultImg = Asset<Sprite>("Default");
        levels.topBar = topBar;
        levels.gameDifficultyScreen = Go("Difficulty Screen", levelScreen, false);
        // The values 0 to 3 follow the Difficulty enum's order, Easy to Impossible.
        levels.easyToggle = Toggle("Easy Toggle", levels.gameDifficultyScreen, () => levels.SetGameDifficulty(0));
        levels.mediumToggle = Toggle("Medium Toggle", levels.gameDifficultyScreen, () => levels.SetGameDifficulty(1));
        levels.HardToggle = Toggle("Hard Toggle", levels.gameDifficultyScreen, () => levels.SetGameDifficulty(2));
        levels.ImpossibleToggle = Toggle("Impossible Toggle", levels.gameDifficultyScreen, () => levels.SetGameDifficulty(3));
        levels.difficultyText_One = Label("Story One Difficulty", levels.storyOne);
        levels.difficultyText_Two = Label("Story Two Difficulty", levels.storyTwo);
        levels.buttonAudioSource = buttonSound;
        levels.tutorial = Go("Tutorial", levelScreen, false);
        // Put on the canvas, not under the level screen, so hiding the level screen leaves the
        // loading screen's own state alone.
        levels.Loading = Go("Level Loading", canvas, false);
        (levels.loadingRadial, levels.loadingText) = Loading(levels.Loading);
        levels.infoDialoge = info;
        // The no-ads and unlock-all panels are both the shared store object.
        levels.noAdsPanel = store.gameObject;
        levels.unockAllPanel = store.gameObject;
        // One no-ads button on each of the two screens.
        levels.noAdButton = new[] { Go("Level Select No Ads Button", levelScreen), Go("Gear Select No Ads Button", gearScreen) };
        levels.unlockAllButton = new[] { Go("Unlock All Levels Button", levelScreen) };
        levels.purchaingDia = store;

        // Five guns, matching the five entries of GameData.gunPrice; each info object's label
        // reads "Sniper 1" to "Sniper 5".
        gear.guns = new GameObject[5];
        gear.gunsInfo = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            gear.guns[i] = Go("Gun " + (i + 1), gearScreen);
            gear.gunsInfo[i] = Go("Gun " + (i + 1) + " Info", gearScreen);
            Label("Gun " + (i + 1) + " Description", gear.gunsInfo[i], "Sniper " + (i + 1));
        }
        gear.gameData = gameData;
        gear.lockImageOfChar = Go("Lock Image", gearScreen);
        // Only the select button carries a Button component; the purchase button is a plain
        // object.
        gear.selectCharacterButton = Add<Button>("Select Button", gearScreen).gameObject;
        gear.purchaseCharacterButton = Go("Purchase Button", gearScreen);
        // Stat bars are Images, so each prints its fill once it is below 1.
        gear.damageImg = Add<Image>("Damage Bar", gearScreen);
        gear.accuracyImg = Add<Image>("Accuracy Bar", gearScreen);
        gear.fireRateImg = Add<Image>("Fire Rate Bar", gearScreen);
        gear.topBar = topBar;
        // The price text sits under its own "Price" object.
        gear.gunPriceText = Label("Price Text", Go("Price", gearScreen));
        gear.buttonAudioSource = buttonSound;
        gear.needCashDialoge = Go("Need Cash Dialog", gearScreen, false);
        Label("Need Cash Text", gear.needCashDialoge, "Not enough cash! Watch a video for free coins?");
        gear.unockAllPanel = store.gameObject;
        gear.noAdsPanel = store.gameObject;
        gear.unlockAllGunsButton = Go("Unlock All Guns Button", gearScreen);
        gear.infoDialoge = info;
        gear.purchaingDia = store;

        // The settings screen starts hidden, so its toggles print nothing until it is opened.
        Settings settings = Add<Settings>("Settings Screen", canvas, false);
        GameObject s = settings.gameObject;
        settings.AmbientSound = Toggle("Sound Toggle", s, settings.Set_AmbientSound);
        settings.AmbientMusic = Toggle("Music Toggle", s, settings.Set_AmbientMusic);
        settings.amplifyColor = Toggle("Color Toggle", s, settings.Set_AmplifyColor);
        settings.lowQualityToggle = Toggle("Low Quality Toggle", s, () => settings.SetQualityLevel(0));
        settings.midQualityToggle = Toggle("Mid Quality Toggle", s, () => settings.SetQualityLevel(3));
        settings.highQualityToggle = Toggle("High Quality Toggle", s, () => settings.SetQualityLevel(5));
        settings.lowResToggle = Toggle("Low Resolution Toggle", s, () => settings.SetResolution(506));
        settings.medResToggle = Toggle("Mid Resolution Toggle", s, () => settings.SetResolution(720));
        settings.highResToggle = Toggle("High Resolution Toggle", s, () => settings.SetResolution(1080));
        settings.buttonAudioSource = buttonSound;
        settings.bgMusicAudioSource = music;

        // Inside the hidden rate-us object the like screen is on and the rate screen off, so
        // opening rate-us shows the like question first.
        RateUs rate = Add<RateUs>("Rate Us", canvas, false);
        rate.likeScreen = Go("Like Screen", rate.gameObject);
        Label("Like Text", rate.likeScreen, "Do you like the game?");
        rate.rateScreen = Go("Rate Screen", rate.gameObject, false);

        GunSkins skins = Add<GunSkins>("Gun Skins", canvas, false);
        skins.guns = new[] { Go("Skin 1", skins.gameObject), Go("Skin 2", skins.gameObject), Go("Skin 3", skins.gameObject) };
        // The model starts hidden; its MeshRenderer lets Program print the name of whatever
        // material is set on it.
        GameObject gunModel = Go("Gun Model", canvas, false);
        gunModel.AddComponent<MeshRenderer>();
        gunModel.AddComponent<ApplyGunTexture>().mats = Assets<Material>("Gun Skin", 3);

        // All three share the menu's one LevelSelect; MainMenu and MapSelection pass their reward
        // answers on to it.
        menu.AddComponent<MainMenu>().levelSelect = levels;
        menu.AddComponent<MapSelection>().levelSelect = levels;
        menu.AddComponent<LevelReseter>().levelSel = levels;
    }

    /// <summary>
    /// Five buttons per story, matching the five entries of each story's tables in GameData; each
    /// has a "Lock" child, a Button and an Image.
    /// </summary>
    static GameObject[] LevelButtons(string name, GameObject page)
    {
        var buttons = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            buttons[i] = Go(name + " " + (i + 1), page);
            Go("Lock", buttons[i]);
            buttons[i].AddComponent<Button>();
            buttons[i].AddComponent<Image>();
        }
        return buttons;
    }

    static void BuildLevel()
    {
        GameObject level = Go("Level");
        LevelLoader loader = level.AddComponent<LevelLoader>();
        // Environment and both mode levels start hidden, each under the level root.
        loader.environment = Go("Environment", level, false);
        loader.survivalLevel = Go("Survival Level", level, false);
        loader.vSLevel = Go("VS Level", level, false);

        LevelManager manager = level.AddComponent<LevelManager>();
        // Two cut-scene cameras, both hidden.
        manager.cameras = new[] { Go("Cut Scene Camera 1", level, false), Go("Cut Scene Camera 2", level, false) };
        manager.survivalMode = Add<SurvivalMode>("Survival Mode", loader.survivalLevel);
        // The survival player starts hidden at (0,1,0); SurvivalMode.SpawnPlayer turns it on.
        manager.survivalMode.player = Go("Survival Player", loader.survivalLevel, false);
        manager.survivalMode.player.transform.position = new Vector3(0, 1, 0);
        manager.vsMode = Add<VSMode>("VS Mode", loader.vSLevel);
        // The VS player starts hidden too; VSMode.SpawnPlayer turns it on.
        manager.vsMode.player = Go("VS Player", loader.vSLevel, false);

        GameObject canvas = Go("Level Canvas");
        GameStateManager state = Add<GameStateManager>("Game State", canvas);
        state.gameData = gameData;
        // The level has its own info dialog, not the main menu's.
        state.infoDialoge = Info(canvas);
        // GameStateManager turns this panel on when LeveFailWaitRadial.Radial fires while the
        // state object is enabled.
        state.levelFailedPanel = Go("Level Failed Panel", canvas, false);
        Label("Level Failed Text", state.levelFailedPanel, "Mission failed");
        LevelObjective objective = Add<LevelObjective>("Objective Panel", canvas);
        state.levelObjective = objective;
        objective.gameData = gameData;
        objective.missionCounterText = Label("Mission Counter", objective.gameObject);
        objective.expText = Label("Exp", objective.gameObject);
        objective.levelCashText = Label("Level Cash", objective.gameObject);
        objective.energyCost = Label("Energy Cost", objective.gameObject);
        Text typed = Label("Objective Text", objective.gameObject);
        // The typer sits on the label's own object and writes into that label, with its own audio
        // source and typing clip.
        objective.objectiveText = typed.gameObject.AddComponent<TextTyper>();
        objective.objectiveText.textt = typed;
        objective.objectiveText.audioSource = typed.gameObject.AddComponent<AudioSource>();
        objective.objectiveText.typingSound = Asset<AudioClip>("Typing");

        PlayerUIManager ui = Add<PlayerUIManager>("Player UI", canvas);
        ui.scope = Go("Scope", ui.gameObject, false);
        ui.noise = Go("Noise", ui.gameObject, false);
        ui.slider = Add<Slider>("Health Slider", ui.gameObject);
        // The health slider starts full, printed as 1.00.
        ui.slider.value = 1f;

        // The police shooter fires from a muzzle at (5,1,20) and has the player's health slider as
        // its opponent.
        EnemyShoot police = Add<EnemyShoot>("Police", level);
        police.isPolice = true;
        police.MuzzlePoint = Go("Muzzle", police.gameObject).transform;
        police.MuzzlePoint.position = new Vector3(5, 1, 20);
        police.ShootFX = Engine.Prefab(new GameObject("Shot FX"));
        police.SoundShoot = Asset<AudioClip>("Shot");
        police.Audio = police.gameObject.AddComponent<AudioSource>();
        police.opponent = ui.slider;

        // The fail panel starts hidden, holding its radial image.
        LeveFailWaitRadial fail = Add<LeveFailWaitRadial>("Level Fail Panel", canvas, false);
        fail.radial = Add<Image>("Fail Radial", fail.gameObject);

        DragMouseOrbit orbit = Add<DragMouseOrbit>("Orbit Camera", level);
        // The orbit camera looks at the survival player, even while that player is hidden.
        orbit.targetToLook = manager.survivalMode.player.transform;

        CoverTexture cover = Add<CoverTexture>("Cover", level);
        cover.renderer = cover.gameObject.AddComponent<MeshRenderer>();
        // Three cover materials named "Cover Material 1" to "Cover Material 3".
        cover.mats = Assets<Material>("Cover Material", 3);
        EnvPatchLoader patches = Add<EnvPatchLoader>("Patches", level);
        patches.patches = new[] { Go("Patch 1", patches.gameObject), Go("Patch 2", patches.gameObject), Go("Patch 3", patches.gameObject) };
        Add<FontFix>("Title", canvas).theFont = Asset<Font>("Game Font");
        // The warning label also carries a Blink component.
        Label("Warning", canvas, "Target spotted").gameObject.AddComponent<Blink>();
    }
}
