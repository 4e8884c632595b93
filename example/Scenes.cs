using System;
using UnityBulletHell;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds every scene in code, in build order, with the objects, names, tags and Inspector values
/// the scripts read. Art is blank placeholders; text is short placeholder text.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The build order; StageData.startIndexGame 15 makes GameT16…GameT19 the stages.
    /// </summary>
    public static readonly string[] Names =
    {
        "MainScreen", "GameMode", "Loading", "Stage", "Intro", "Ending", "1", "2", "3", "4",
        "CongratsChallenge", "FailedChallenge", "Panduan", "Game", "Tweens",
        "GameT16", "GameT17", "GameT18", "GameT19"
    };

    /// <summary>
    /// The words of the phrase the player collects, in order.
    /// </summary>
    public static readonly string[] Phrase = { "SURA", "DIRA", "JAYA", "NINGRAT" };

    /// <summary>
    /// Each string becomes one SoundManager group whose soundName matches the name of its clip.
    /// "klik" and "Klik" are separate entries because they differ in case.
    /// </summary>
    private static readonly string[] SoundNames = { "klik", "Klik", "np", "wrong", "fever", "uhh", "win", "lose", "laser", "bosshit", "gempa" };

    public static void Register()
    {
        // This list is parallel to Names: builder i builds Names[i]. A shorter list throws in the
        // loop below, and any extra entries are ignored. The Game calls pass their own position as
        // buildIndex, for example "Game" at 13 and "GameT16" at 15.
        Action[] builders =
        {
            MainScreen, GameMode, Loading, Stage,
            () => Narration("Long ago a masked spirit woke in the hills.", "Mbah Sugeng set out to calm it."),
            () => Narration("The last mask fell silent.", "Peace came back to the village."),
            Cutscene1, Cutscene2, Cutscene3, Cutscene4,
            () => ChallengeResult("Challenge complete!"), () => ChallengeResult("Challenge failed"),
            Panduan,
            () => Game(13, new[] { Weapon.W01_Reserved, Weapon.W02, Weapon.W04 }, false),
            Tweens,
            () => Game(15, new[] { Weapon.W01_Reserved, Weapon.W02, Weapon.W04 }, false),
            () => Game(16, new[] { Weapon.W03, Weapon.W05, Weapon.W09 }, false),
            () => Game(17, new[] { Weapon.W06, Weapon.W07, Weapon.W01_Reserved }, false),
            () => Game(18, new[] { Weapon.W08, Weapon.W09, Weapon.W02 }, true)
        };
        for (int i = 0; i < Names.Length; i++)
            Engine.AddScene(Names[i], builders[i]);
    }

    // ------------------------------------------------------------------ menus

    private static void MainScreen()
    {
        GameObject managers = Node("Managers");
        // ReadSceneNames receives the very same Names array, not a copy.
        managers.AddComponent<ReadSceneNames>().scenes = Names;
        StageData stageData = managers.AddComponent<StageData>();
        // Index 15 is "GameT16" in Names, the first stage scene.
        stageData.startIndexGame = 15;
        // There are four thumbnails, one for each of the scenes GameT16 to GameT19, named "Topeng
        // 1" to "Topeng 4". Each gets its own real and shadow sprites.
        stageData.thumbnails = new ThumbnailData[4];
        for (int i = 0; i < stageData.thumbnails.Length; i++)
            stageData.thumbnails[i] = new ThumbnailData { name = "Topeng " + (i + 1), real = Blank("real" + i), shadow = Blank("shadow" + i) };
        managers.AddComponent<ModeManager>();
        managers.AddComponent<AudioSource>();
        SoundManager soundManager = managers.AddComponent<SoundManager>();
        foreach (string sound in SoundNames)
            soundManager.sound_List.Add(new SoundManager.SoundGroup { audioClip = Clip(sound), soundName = sound });
        MusicCamera("menu-music");

        Transform canvas = Canvas();
        GameObject menu = Node("Menu", canvas);
        MainScreenUI ui = menu.AddComponent<MainScreenUI>();
        OpenOtherScene open = menu.AddComponent<OpenOtherScene>();
        UIEventHandler handler = menu.AddComponent<UIEventHandler>();
        ui.canvas = canvas.GetComponent<Canvas>();
        ui.background = Anim(Picture("Background", canvas).gameObject);
        // The four menu buttons start inactive, so GameObject.Find, and therefore a host click,
        // cannot reach them until something activates them.
        ui.storyBtn = Anim(Btn("Story", canvas, () => open.OpenSceneStage(1f), false).gameObject);
        ui.challengeBtn = Anim(Btn("Challenge", canvas, ui.ChallengeBtn, false).gameObject);
        ui.settingsBtn = Anim(Btn("Settings", canvas, ui.SettingsBtn, false).gameObject);
        ui.creditsBtn = Anim(Btn("Credits", canvas, ui.CreditsBtn, false).gameObject);
        // Guide is created active, unlike the menu buttons above.
        Btn("Guide", canvas, handler.Panduan);

        // The settings dialog and its children stay unreachable by name until the dialog is
        // activated.
        Transform settings = Node("SettingsDialog", canvas, active: false).transform;
        ui.settingsDialog = Anim(settings.gameObject);
        Label("MusicLabel", settings, "Music");
        // The level labels start empty; MainScreenUI is handed them to write into.
        ui.musicText = Label("MusicLevel", settings, string.Empty);
        Btn("Music", settings, ui.SetMusic);
        Label("SoundLabel", settings, "Sound");
        ui.soundText = Label("SoundLevel", settings, string.Empty);
        Btn("Sound", settings, ui.SetSound);
        Btn("SettingsOK", settings, ui.SettingsAudioOKBtn);
        Btn("SettingsCancel", settings, ui.SettingsAudioCancelBtn);

        Transform credits = Node("CreditsDialog", canvas, active: false).transform;
        ui.creditsDialog = Anim(credits.gameObject);
        Label("CreditsText", credits, "Made by the game team");
        Btn("CreditsOK", credits, ui.CreditsOKBtn);
    }

    private static void GameMode()
    {
        MusicCamera("menu-music");
        Transform canvas = Canvas();
        OpenOtherScene open = Node("GameModeMenu", canvas).AddComponent<OpenOtherScene>();
        Label("Title", canvas, "Challenge: every unlocked stage in a row");
        Btn("Start", canvas, open.OpenChallengeGame);
        Btn("Back", canvas, open.OpenSceneMainScreen);
    }

    private static void Loading()
    {
        // The loading scene has a camera with only an AudioListener and no music. That same
        // listener is handed to the loading manager.
        AudioListener listener = Node("Main Camera", null, 0, 0, -10).AddComponent<AudioListener>();
        Transform canvas = Canvas();
        LoadingScreenManager loading = Node("LoadingScreen").AddComponent<LoadingScreenManager>();
        loading.topengSprite = Node("Topeng").AddComponent<SpriteRenderer>();
        loading.tipText = Label("Tip", canvas, string.Empty);
        loading.tips = new[] { "Catch the words in the order of the phrase.", "A wrong word empties the fever bar.", "Tap during fever to shoot the boss." };
        loading.loadSceneMode = LoadSceneMode.Single;
        loading.audioListener = listener;
    }

    private static void Stage()
    {
        MusicCamera("menu-music");
        Transform canvas = Canvas();
        GameObject managerObject = Node("StageManager");
        StageManager manager = managerObject.AddComponent<StageManager>();
        StageUI ui = managerObject.AddComponent<StageUI>();
        OpenOtherScene open = Node("StageMenu").AddComponent<OpenOtherScene>();

        Transform dialog = Node("StageDialog", canvas, active: false).transform;
        ui.stageDialog = Anim(dialog.gameObject);
        manager.realImage = Picture("RealImage", dialog);
        // The manager and the UI share this single Text component through the chained assignment.
        manager.nameText = ui.nameText = Label("StageName", dialog, string.Empty);
        // Play sits inside the inactive stage dialog, so it can only be clicked while the dialog
        // is shown.
        Btn("Play", dialog, open.OpenSceneGame);

        manager.shadowImage = Picture("Shadow", canvas);
        ui.shadowImg = Anim(manager.shadowImage.gameObject);
        manager.lockImage = Picture("Lock", canvas);
        ui.lockImg = Anim(manager.lockImage.gameObject);
        // Previous and Next start inactive and are also wrapped in GUIAnim for StageUI.
        manager.previousBtn = Btn("Previous", canvas, manager.Previous, false);
        ui.prevBtn = Anim(manager.previousBtn.gameObject);
        manager.nextBtn = Btn("Next", canvas, manager.Next, false);
        ui.nextBtn = Anim(manager.nextBtn.gameObject);
        Btn("Back", canvas, open.OpenSceneMainScreen);

        ui.canvas = canvas.GetComponent<Canvas>();
        ui.lockSprite = Blank("lock");
        ui.unlockSprite = Blank("unlock");
        manager.stageUIScript = ui;
    }

    /// <summary>
    /// Serves both Intro and Ending: the given lines become the narration's intro array, and the
    /// label starts empty.
    /// </summary>
    private static void Narration(params string[] lines)
    {
        MusicCamera("story-music");
        Transform canvas = Canvas();
        IntroEnding narration = Node("IntroEnding").AddComponent<IntroEnding>();
        narration.blackPanel = Picture("BlackPanel", canvas);
        narration.introEndingText = Label("Narration", canvas, string.Empty);
        narration.intro = lines;
    }

    private static void ChallengeResult(string title)
    {
        MusicCamera("menu-music");
        Transform canvas = Canvas();
        Label("Title", canvas, title);
        ChallengeEnd end = Node("ChallengeEnd").AddComponent<ChallengeEnd>();
        end.continueText = Anim(Label("Continue", canvas, "Tap to continue").gameObject);
        // The continue label is switched off right after its GUIAnim is added.
        end.continueText.gameObject.SetActive(false);
        // The tap area starts inactive, so tapping to return does nothing until it is shown.
        end.tapArea = Btn("TapArea", canvas, end.ToMainScreen, false).gameObject;
    }

    private static void Panduan()
    {
        MusicCamera("menu-music");
        Transform canvas = Canvas();
        GameObject guide = Node("GuideScreen", canvas);
        UIMainScreen screen = guide.AddComponent<UIMainScreen>();
        UIEventHandler handler = guide.AddComponent<UIEventHandler>();
        Label("GuideText", canvas, "Hold the arrows to move, catch the phrase's words in order, tap to shoot in fever.");

        // Yes and No live inside this inactive panel, reachable only after the Quit button below
        // activates it.
        screen.quitPanel = Node("QuitPanel", canvas, active: false);
        Btn("Yes", screen.quitPanel.transform, handler.Keluar);
        Btn("No", screen.quitPanel.transform, handler.TidakKeluar);
        screen.settingsPanel = Node("SettingsPanel", canvas, active: false);
        screen.bgSound = Btn("BG", screen.settingsPanel.transform, handler.BGSound).gameObject;
        // The Off markers are inactive children of the BG and SFX buttons, found through the
        // button objects handed to the screen.
        Node("BGOff", screen.bgSound.transform, active: false);
        screen.sfx = Btn("SFX", screen.settingsPanel.transform, handler.SFX).gameObject;
        Node("SFXOff", screen.sfx.transform, active: false);

        Btn("Settings", canvas, handler.Settings);
        Btn("Quit", canvas, () => screen.quitPanel.SetActive(true));
        Btn("Guide", canvas, handler.Panduan);
        Btn("Help", canvas, () => handler.BukaPanduan("Panduan"));
        Btn("Play", canvas, handler.Mulai);
        Btn("Intro", canvas, handler.PlayFromIntro);
        Btn("Menu", canvas, handler.MenuAwal);
        Btn("Back", canvas, () => handler.Back("MainScreen"));
    }

    private static void Tweens()
    {
        // The tween demo scene has no camera and no canvas, only two cubes and a target placed in
        // world units.
        Basics basics = Node("Basics").AddComponent<Basics>();
        basics.cubeA = Node("CubeA", null, -2, 0).transform;
        basics.cubeB = Node("CubeB", null, 2, 0).transform;
        Node("Sequences").AddComponent<Sequences>().target = Node("Target", null, 0, -2).transform;
    }

    // ------------------------------------------------------------------ cutscenes

    private static void Cutscene1()
    {
        MusicCamera("story-music");
        Transform canvas = Canvas();
        Stage1 stage = Node("Stage1").AddComponent<Stage1>();
        stage.whitePanel = Picture("WhitePanel", canvas);
        stage.mbahSugeng = Character("MbahSugeng", -4, -2);
        stage.musuh = Character("Musuh", 4, 1);
        stage.bullet = Character("Bullet", 3, 1);
        // The exclamation character starts inactive, unlike the other characters.
        stage.tandaSeru = Character("TandaSeru", -3, -1, false);
        DialogBox(canvas, out stage.dialogBox, out stage.ownerText, out stage.dialogText);
        stage.conversation = Lines(26);
        // Five destination points, named Point0 to Point4 in argument order.
        Destinations(new Vector2(-3, -2), new Vector2(-2, -2), new Vector2(-1, -2), new Vector2(2, -2), new Vector2(-3, -1));
        // Skipping jumps to build index 15, the GameT16 stage. The other cutscenes pass 16, 17 and
        // 18 in turn.
        Skip(canvas, 15);
    }

    private static void Cutscene2()
    {
        GameObject camera = MusicCamera("story-music");
        Transform canvas = Canvas();
        Stage2 stage = Node("Stage2").AddComponent<Stage2>();
        stage.whitePanel = Picture("WhitePanel", canvas);
        stage.blackPanel = Picture("BlackPanel", canvas);
        // The camera returned by MusicCamera is handed to the cutscene script.
        stage.camera = camera;
        stage.mbahSugeng = Character("MbahSugeng", -4, -2);
        stage.musuh = Character("Musuh", 3, 1);
        stage.tandaSeru = Character("TandaSeru", -3, -1, false);
        stage.introText = Label("IntroText", canvas, string.Empty);
        stage.intro = new[] { "The second mask waits by the river.", "Its eyes glow in the dark." };
        DialogBox(canvas, out stage.dialogBox, out stage.ownerText, out stage.dialogText);
        stage.conversation = Lines(9);
        Destinations(new Vector2(-2.5f, -2));
        Skip(canvas, 16);
    }

    private static void Cutscene3()
    {
        GameObject camera = MusicCamera("story-music");
        Transform canvas = Canvas();
        Stage3 stage = Node("Stage3").AddComponent<Stage3>();
        stage.whitePanel = Picture("WhitePanel", canvas);
        stage.camera = camera;
        stage.mbahSugeng = Character("MbahSugeng", -4, -2);
        stage.musuh = Character("Musuh", 3, 2);
        stage.tandaSeru = Character("TandaSeru", -3, -1, false);
        DialogBox(canvas, out stage.dialogBox, out stage.ownerText, out stage.dialogText);
        stage.conversation = Lines(14);
        Destinations(new Vector2(-2.5f, -2), new Vector2(-2, -2), new Vector2(3, -2), new Vector2(3, 0));
        Skip(canvas, 17);
    }

    private static void Cutscene4()
    {
        GameObject camera = MusicCamera("story-music");
        Transform canvas = Canvas();
        Stage4 stage = Node("Stage4").AddComponent<Stage4>();
        stage.whitePanel = Picture("WhitePanel", canvas);
        stage.blackPanel = Picture("BlackPanel", canvas);
        stage.introText = Label("IntroText", canvas, string.Empty);
        stage.intro = new[] { "The last mask rules the mountain.", "Mbah Sugeng climbs alone." };
        stage.camera = camera;
        // Two laser characters, left and right of centre. Only their root SpriteRenderers go into
        // the array.
        stage.laser = new[] { Character("LaserLeft", -1, 1).GetComponent<SpriteRenderer>(), Character("LaserRight", 1, 1).GetComponent<SpriteRenderer>() };
        stage.mbahSugeng = Character("MbahSugeng", -4, -2);
        stage.musuh = Character("Musuh", 3, 1);
        stage.tandaSeru = Character("TandaSeru", -3, -1, false);
        DialogBox(canvas, out stage.dialogBox, out stage.ownerText, out stage.dialogText);
        stage.conversation = Lines(45);
        Destinations(new Vector2(-2.5f, -2), new Vector2(-2, -2), new Vector2(-1, -2), new Vector2(1, -2), new Vector2(2, -1));
        Skip(canvas, 18);
    }

    /// <summary>
    /// Placeholder dialogue, speakers taking turns.
    /// </summary>
    private static Conversation[] Lines(int count)
    {
        Conversation[] lines = new Conversation[count];
        for (int i = 0; i < count; i++)
            lines[i] = new Conversation { owner = i % 2 == 0 ? Owner.Mbah_Sugeng : Owner.Unknown, dialog = "Line " + (i + 1) + "." };
        return lines;
    }

    private static void DialogBox(Transform canvas, out GameObject box, out Text owner, out Text dialog)
    {
        box = Node("DialogBox", canvas);
        owner = Label("Owner", box.transform, string.Empty);
        dialog = Label("Dialog", box.transform, string.Empty);
    }

    private static void Destinations(params Vector2[] points)
    {
        // The points are children of DestinationPoints, which stays at the origin, so their local
        // positions equal their world positions.
        Transform destinations = Node("DestinationPoints").transform;
        for (int i = 0; i < points.Length; i++)
            Node("Point" + i, destinations, points[i].x, points[i].y);
    }

    /// <summary>
    /// A blank sprite whose first child carries the Animator and SpriteRenderer.
    /// </summary>
    private static GameObject Character(string name, float x, float y, bool active = true)
    {
        // Both the root and its Body child get a sprite with the same name. The Animator sits only
        // on Body.
        GameObject character = Node(name, null, x, y, active: active);
        character.AddComponent<SpriteRenderer>().sprite = Blank(name);
        GameObject body = Node("Body", character.transform);
        body.AddComponent<Animator>();
        body.AddComponent<SpriteRenderer>().sprite = Blank(name);
        return character;
    }

    private static void Skip(Transform canvas, int gameScene)
    {
        Skipper skipper = Node("Skipper").AddComponent<Skipper>();
        // The lambda captures gameScene, so each cutscene's Skip button loads its own stage.
        skipper.skipBtn = Btn("Skip", canvas, () => skipper.Skip(gameScene)).gameObject;
    }

    // ------------------------------------------------------------------ gameplay

    /// <summary>
    /// A boss fight. Each stage lists other boss weapons, so all nine attacks occur across them.
    /// </summary>
    private static void Game(int buildIndex, Weapon[] weapons, bool lastStage)
    {
        GameObject camera = MusicCamera("boss-music");

        // The boss starts at (0, 2.5). The four waypoints below lie around that spot.
        GameObject boss = Node("Boss", null, 0, 2.5f);
        boss.tag = "Enemy";
        SpriteRenderer bossRenderer = boss.AddComponent<SpriteRenderer>();
        bossRenderer.sprite = Blank("topeng");
        Animator bossAnimator = boss.AddComponent<Animator>();
        boss.AddComponent<Collider2D>().size = new Vector2(2, 2);
        boss.AddComponent<EnemyCollision>();
        StatePatternEnemyAI ai = boss.AddComponent<StatePatternEnemyAI>();
        ai.topengAnimator = bossAnimator;
        Transform wayPoints = Node("WayPoints").transform;
        ai.wayPoints = new[]
        {
            Node("WayPoint0", wayPoints, -2, 2.5f).transform, Node("WayPoint1", wayPoints, 0, 1.5f).transform,
            Node("WayPoint2", wayPoints, 2, 2.5f).transform, Node("WayPoint3", wayPoints, 0, 3).transform
        };

        // Each weapon listed here needs the matching setup below. W01 uses the eye lasers, W02 to
        // W08 use the shot points, and W09 uses the slammer.
        AttackManager attacks = boss.AddComponent<AttackManager>();
        attacks.bossWeapons = weapons;
        // Durations: W01 lasts 5, W09 lasts 8, and all the others last 4.
        attacks.durationW01 = 5;
        attacks.durationW02 = attacks.durationW03 = attacks.durationW04 = 4;
        attacks.durationW05 = attacks.durationW06 = attacks.durationW07 = attacks.durationW08 = 4;
        attacks.durationW09 = 8;
        attacks.physical = new PhysicalSetup { yFallPoint = -2.8f };
        attacks.poolSizeW01 = 3;
        // One laser object is shared by both eyes. It gets its Weapon01 before becoming a prefab,
        // and the left eye runs it reversed.
        GameObject laser = Projectile("EyeLaser", "BossProjectile", new Vector2(0.6f, 0.2f));
        laser.AddComponent<Weapon01>();
        Engine.Prefab(laser);
        attacks.projLeftEye = new ProjectileSetup { prefab = laser, isReverse = true };
        attacks.projRightEye = new ProjectileSetup { prefab = laser };
        // One bullet prefab is shared by every shot controller on every shot point.
        GameObject shot = Engine.Prefab(Projectile("BossBullet", "BossProjectile", new Vector2(0.3f, 0.3f)));
        // The eyes carry W02 and W03, the forehead W04 to W06, and the mouth W07 and W08. Each
        // name becomes a child shot controller.
        attacks.leftEye = ShotPoint("LeftEye", boss.transform, -0.5f, 0.3f, shot, "W02", "W03");
        attacks.rightEye = ShotPoint("RightEye", boss.transform, 0.5f, 0.3f, shot, "W02", "W03");
        attacks.forehead = ShotPoint("Forehead", boss.transform, 0, 0.8f, shot, "W04", "W05", "W06");
        attacks.mouth = ShotPoint("Mouth", boss.transform, 0, -0.6f, shot, "W07", "W08");

        GameObject slammer = Node("Slammer", boss.transform, 0, -1);
        slammer.tag = "GroundSlammer";
        slammer.AddComponent<PolygonCollider2D>().size = new Vector2(2, 1);
        slammer.AddComponent<Weapon09>().cameraToShake = camera.transform;
        // The drop point is a child of the boss, so falling words start just below wherever the
        // boss has moved.
        Transform dropPoint = Node("DropPoint", boss.transform, 0, -1.2f).transform;

        // The ground sits at y -4.5, one unit below the player at -3.5, with a 20-wide trigger.
        GameObject ground = Node("Ground", null, 0, -4.5f);
        ground.tag = "Ground";
        Collider2D groundCollider = ground.AddComponent<Collider2D>();
        groundCollider.isTrigger = true;
        groundCollider.size = new Vector2(20, 1);

        GameObject player = Node("Player", null, 0, -3.5f);
        player.tag = "Player";
        player.AddComponent<SpriteRenderer>().sprite = Blank("player");
        player.AddComponent<Collider2D>().isTrigger = true;
        PlayerController controller = player.AddComponent<PlayerController>();
        controller.moveSpeed = 3;
        player.AddComponent<PlayerCollision>();
        controller.bulletSpawnPoint = Node("BulletSpawn", player.transform, 0, 0.6f).transform;
        GameObject bullet = Projectile("Bullet", "PlayerProjectile", new Vector2(0.2f, 0.4f));
        bullet.AddComponent<Bullet>();
        controller.bulletPrefab = Engine.Prefab(bullet);
        // The Left and Right markers sit at x ±2.5 under Boundary.
        Transform boundary = Node("Boundary").transform;
        Node("Left", boundary, -2.5f, 0);
        Node("Right", boundary, 2.5f, 0);

        GameObject wordsManagerObject = Node("WordsManager");
        WordsManager wordsManager = wordsManagerObject.AddComponent<WordsManager>();
        wordsManager.dropPoint = dropPoint;
        // Word prefabs follow Phrase order and carry each word as both their object name and their
        // sprite name.
        wordsManager.wordPrefabs = new GameObject[Phrase.Length];
        for (int i = 0; i < Phrase.Length; i++)
        {
            GameObject word = Projectile(Phrase[i], "Word", new Vector2(1, 0.5f));
            word.AddComponent<Word>();
            wordsManager.wordPrefabs[i] = Engine.Prefab(word);
        }

        Transform canvas = Canvas();
        GameObject uiObject = Node("GameUI");
        GameUI gameUI = uiObject.AddComponent<GameUI>();
        OpenOtherScene open = uiObject.AddComponent<OpenOtherScene>();
        LoadingScreenButton sceneButton = uiObject.AddComponent<LoadingScreenButton>();
        GameManager game = Node("GameManager").AddComponent<GameManager>();
        game.hearts = new[] { Picture("Heart1", canvas).gameObject, Picture("Heart2", canvas).gameObject, Picture("Heart3", canvas).gameObject };
        game.wrongPickIndicatorImage = Picture("WrongPick", canvas);
        // Starting alpha 0 hides the wrong-pick indicator, so Show prints "alpha 0.00" for it.
        game.wrongPickIndicatorImage.color = new Color(1, 1, 1, 0);
        game.bossRenderer = bossRenderer;
        game.bossHPText = Label("BossHP", canvas, string.Empty);
        game.bossHPImage = Picture("BossHPBar", canvas);
        // The boss label counts from the first stage: build index 15 gives "Topeng 1" and 18 gives
        // "Topeng 4".
        game.bossNameGO = Label("BossName", canvas, "Topeng " + (buildIndex - 14)).gameObject;
        game.wordsManager = wordsManagerObject;
        game.wordsContainer = Node("BossWords", canvas);
        // The labels BossWord1 to BossWord4 show the phrase under the BossWords container.
        for (int i = 0; i < Phrase.Length; i++)
            Label("BossWord" + (i + 1), game.wordsContainer.transform, Phrase[i]);
        game.feverBar = Picture("FeverBar", canvas);
        game.feverGlowIcon = Picture("FeverGlow", canvas);
        game.feverRedIcon = Picture("FeverRed", canvas);
        game.feverAnimator = Node("FeverEffect", canvas).AddComponent<Animator>();
        // The animator gets a controller with two clips, StandbyFeverAnim and FeverAnim, each 2
        // long.
        game.feverAnimator.runtimeAnimatorController = new RuntimeAnimatorController
        {
            animationClips = new[] { new AnimationClip { name = "StandbyFeverAnim", length = 2 }, new AnimationClip { name = "FeverAnim", length = 2 } }
        };
        game.menuGO = Btn("Menu", canvas, open.OpenSceneMainScreen).gameObject;

        gameUI.winDialog = Node("WinDialog", canvas, active: false);
        Label("WinText", gameUI.winDialog.transform, "You win!");
        Btn("WinMenu", gameUI.winDialog.transform, open.OpenSceneMainScreen);
        // Only the final stage adds an Ending button to its win dialog.
        if (lastStage)
            Btn("Ending", gameUI.winDialog.transform, open.OpenSceneEnding);
        gameUI.loseDialog = Node("LoseDialog", canvas, active: false);
        Label("LoseText", gameUI.loseDialog.transform, "You lose");
        // Retry captures this scene's own buildIndex and reloads it.
        Btn("Retry", gameUI.loseDialog.transform, () => sceneButton.LoadSceneNum(buildIndex));
        Btn("LoseMenu", gameUI.loseDialog.transform, open.OpenSceneMainScreen);
        gameUI.winChallengeDialog = Node("WinChallengeDialog", canvas, active: false);
        Label("WinChallengeText", gameUI.winChallengeDialog.transform, "Stage cleared!");
        Btn("Next", gameUI.winChallengeDialog.transform, open.OpenChallengeGame);

        // These have no Button; the host's press and release commands call these delegates, which
        // call Move or Stop with the side's name.
        HoldButton left = Node("MoveLeft", canvas).AddComponent<HoldButton>();
        left.onPress = () => controller.Move("Left");
        left.onRelease = () => controller.Stop("Left");
        HoldButton right = Node("MoveRight", canvas).AddComponent<HoldButton>();
        right.onPress = () => controller.Move("Right");
        right.onRelease = () => controller.Stop("Right");
        Node("TapArea", canvas).AddComponent<TapAttack>();

        TutorialManager tutorial = Node("TutorialManager").AddComponent<TutorialManager>();
        Transform dialog = Node("TutorialDialog", canvas, active: false).transform;
        tutorial.tutorialDialog = Anim(dialog.gameObject);
        tutorial.tutorialImg = Picture("TutorialImage", dialog);
        tutorial.tutorialText = Label("TutorialText", dialog, string.Empty);
        string[] pages =
        {
            "Hold the arrows to move.", "Catch the words of the phrase in order.", "A wrong word resets the phrase.",
            "A whole phrase starts the fever: tap to shoot.", "Dodge the boss's attacks!"
        };
        tutorial.tutorial = new Tutorial[pages.Length];
        for (int i = 0; i < pages.Length; i++)
            tutorial.tutorial[i] = new Tutorial { sprite = Blank("tutorial" + i), text = pages[i] };
        tutorial.prevBtn = Btn("TutorialPrev", dialog, tutorial.PreviousTutorial);
        // Previous and OK start non-interactable, so host clicks on them are refused until
        // something enables them.
        tutorial.prevBtn.interactable = false;
        tutorial.nextBtn = Btn("TutorialNext", dialog, tutorial.NextTutorial);
        tutorial.okBtn = Btn("TutorialOK", dialog, tutorial.OK);
        tutorial.okBtn.interactable = false;
    }

    /// <summary>
    /// A spawn point on the boss with one shot controller child per weapon name.
    /// </summary>
    private static Transform ShotPoint(string name, Transform boss, float x, float y, GameObject shot, params string[] weapons)
    {
        // The point is a child of the boss at (x, y) relative to it, so it moves with the boss.
        Transform point = Node(name, boss, x, y).transform;
        for (int i = 0; i < weapons.Length; i++)
        {
            UbhShotCtrl controller = Node(weapons[i], point).AddComponent<UbhShotCtrl>();
            controller.bulletPrefab = shot;
            // The count and spread come from the third character of the weapon name. "W02" gives 3
            // bullets over 30, "W05" gives 9 over 90, and "W08" gives 15 over 150.
            controller.bulletNum = 3 + 2 * (weapons[i][2] - '2');
            controller.spreadAngle = 30 + 20 * (weapons[i][2] - '2');
        }
        return point;
    }

    /// <summary>
    /// A blank sprite with a trigger collider and a tag, to be turned into a prefab.
    /// </summary>
    private static GameObject Projectile(string name, string tag, Vector2 size)
    {
        // Created directly, not through Node, so it has no parent and keeps its default position.
        // The callers turn it into a prefab.
        GameObject projectile = new GameObject(name);
        projectile.tag = tag;
        projectile.AddComponent<SpriteRenderer>().sprite = Blank(name);
        Collider2D collider = projectile.AddComponent<Collider2D>();
        collider.isTrigger = true;
        collider.size = size;
        return projectile;
    }

    // ------------------------------------------------------------------ building blocks

    private static GameObject Node(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, bool active = true)
    {
        GameObject go = new GameObject(name);
        // The parent is set before localPosition, so x, y and z are relative to the parent; with
        // no parent they are world coordinates.
        go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x, y, z);
        // Activation is set last, after the name, parent and position are in place.
        go.SetActive(active);
        return go;
    }

    private static GameObject MusicCamera(string music)
    {
        // Placed at z -10. The AudioSource sits beside the MusicManager, which is given the named
        // clip.
        GameObject camera = Node("Main Camera", null, 0, 0, -10);
        camera.AddComponent<AudioSource>();
        camera.AddComponent<MusicManager>().audioClip = Clip(music);
        return camera;
    }

    private static Transform Canvas()
    {
        GameObject canvas = Node("Canvas");
        canvas.AddComponent<Canvas>();
        // The GraphicRaycaster is what the host checks; disabling it makes every object under this
        // canvas refuse clicks and holds.
        canvas.AddComponent<GraphicRaycaster>();
        return canvas.transform;
    }

    private static Text Label(string name, Transform parent, string text)
    {
        Text label = Node(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    private static Image Picture(string name, Transform parent)
    {
        Image image = Node(name, parent).AddComponent<Image>();
        image.sprite = Blank(name);
        return image;
    }

    private static Button Btn(string name, Transform parent, Action onClick, bool active = true)
    {
        GameObject go = Node(name, parent, active: active);
        // Every button also gets an Image whose sprite is named after the button.
        go.AddComponent<Image>().sprite = Blank(name);
        Button button = go.AddComponent<Button>();
        // Host.Click invokes this onClick, so clicking by name runs the given action.
        button.onClick.AddListener(onClick);
        return button;
    }

    private static GUIAnim Anim(GameObject go)
    {
        return go.AddComponent<GUIAnim>();
    }

    private static Sprite Blank(string name)
    {
        // Named after its object, so Show leaves it out unless something swaps in a sprite with
        // another name.
        return new Sprite { name = name };
    }

    private static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }
}
