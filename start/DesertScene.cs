using Chronos;
using Cinemachine;
using ExaGames.Common;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;

/// <summary>
/// Scene 1, "Desert": the main menu and the run. The player starts at the origin and runs along +x on three
/// lanes, z = -2.5, 0 and 2.5. The camera follows along x with the generation point 60 ahead of the player and
/// the DestructionPoint, the line of the base, 20 behind.
/// </summary>
public static partial class Scenes
{
    /// <summary>
    /// Distance between two lanes.
    /// </summary>
    const float LaneDistance = 2.5f;

    /// <summary>
    /// Size of a standing body's box, whose centre is 1 above the feet.
    /// </summary>
    static readonly Vector3 Standing = new Vector3(1, 2, 1);

    /// <summary>
    /// Centre of a standing body's box.
    /// </summary>
    static readonly Vector3 Waist = new Vector3(0, 1, 0);

    /// <summary>
    /// The clocks, the services, the player, the camera, the generators, the menu background and the screens.
    /// Every object sits on an active root, so each Awake that sets an instance runs at the load.
    /// </summary>
    static void BuildDesert()
    {
        Transform timekeeper = Add<Timekeeper>("Timekeeper").transform;
        GlobalClock rootClock = MakeClock("Root", timekeeper, null);
        MakeClock("Enemy", timekeeper, "Root");
        MakeClock("UI", timekeeper, null);

        LivesManager livesManager = Add<LivesManager>("LivesManager");
        bl_SceneLoader loader = Add<bl_SceneLoader>("loader");
        Add<MobileInput>("MobileInput");
        Add<GooglePlaySR>("GooglePlaySR");
        Add<GamePlayAnalytics>("GamePlayAnalytics");
        Add<Purchaser>("Purchaser");

        CharacterList characterList = Add<CharacterList>("CharacterList");
        characterList.gameObject.AddComponent<AudioSource>();

        AudioManager audioManager = Add<AudioManager>("AudioManager");
        OnClock(audioManager.gameObject, "Root");
        foreach (string field in new string[] { "dryFire", "pistolFire", "rifleFire", "shotgunFire", "eagleFire", "revolverFire", "launcherFire", "pistolReload", "shotgunReload", "m4Reload", "revolverReload", "launcherReload", "knifeInitialize", "knifeThrow", "knifePickup", "pickupAmmo", "femaleCiv", "maleCiv", "secondaryFire", "secondaryExplode", "laserShoot" })
        {
            typeof(AudioManager).GetField(field).SetValue(audioManager, Add<AudioSource>(field, audioManager.transform));
        }
        audioManager.zombieScreams = new AudioSource[] { Add<AudioSource>("zombieScreams[0]", audioManager.transform), Add<AudioSource>("zombieScreams[1]", audioManager.transform) };

        PlayerController player = BuildPlayer(characterList);

        CameraMovement cameraMovement = Place(Add<CameraMovement>("Main Camera"), 0, 10, -15);
        cameraMovement.tag = "MainCamera";
        cameraMovement.gameObject.AddComponent<BoxCollider>();
        OnClock(cameraMovement.gameObject, "Root");
        Transform generationPoint = Place(Make("generationPoint", cameraMovement.transform).transform, 60, -10, 15);
        Place(Make("DestructionPoint", cameraMovement.transform).transform, -20, -20, 15);
        Engine.InView = position => position.x <= generationPoint.position.x;
        BuildGenerators(generationPoint);

        MainMenueBackground menuBackground = Add<MainMenueBackground>("MainMenueBackground");
        OnClock(menuBackground.gameObject, "Root");
        menuBackground.mainCreationPoint = menuBackground.transform;
        menuBackground.playables = new PlayableDirector[2];
        for (int index = 0; index < menuBackground.playables.Length; index++)
        {
            menuBackground.playables[index] = Engine.Prefab("MenuBackground" + (index + 1)).AddComponent<PlayableDirector>();
            menuBackground.playables[index].duration = 12;
            menuBackground.playables[index].playOnAwake = true;
        }
        GameObject gameTips = Make("GameTips");
        gameTips.tag = "GameTips";
        for (int index = 1; index <= 3; index++)
        {
            Timed("Tip" + index, gameTips.transform, 5);
        }

        GameManager gameManager = Add<GameManager>("GameManager");
        gameManager.gameObject.AddComponent<AudioSource>();
        OnClock(gameManager.gameObject, "UI");
        gameManager.rClock = rootClock;
        gameManager.mixer = new UnityEngine.Audio.AudioMixer { name = "mixer" };
        gameManager.mixer.SetFloat("musicVol", -80);
        gameManager.mixer.SetFloat("sfxVol", -80);
        gameManager.gameCameras = new CinemachineVirtualCamera[] { Add<CinemachineVirtualCamera>("gameCameras[0]"), Add<CinemachineVirtualCamera>("gameCameras[1]") };
        gameManager.loseAlive = Timed("loseAlive", null, 5);
        gameManager.loseDead = Timed("loseDead", null, 9.5);
        gameManager.mainBackground = Timed("mainBackground", null, 12);
        livesManager.LivesChanged.AddListener(gameManager.LoseLife);
        livesManager.RemainingTimeChanged.AddListener(gameManager.TimeToLife);

        Transform canvas = Make("Canvas").transform;
        DailyRewardManager dailyReward = Add<DailyRewardManager>("DailyRewardManager");
        BuildMainScreen(gameManager, dailyReward, loader, canvas);
        dailyReward.dailyAnim = Add<Animator>("dailyAnim", canvas);
        dailyReward.okButton = MakeButton("CloseWindow", dailyReward.dailyAnim.transform, dailyReward.CloseWindow);

        gameManager.gameplayScreen = Make("gameplayScreen", canvas);
        Transform gameplay = gameManager.gameplayScreen.transform;
        gameManager.scoreText = Label("scoreText", gameplay, "0");
        gameManager.playerAmmo = Label("playerAmmo", gameplay);
        gameManager.ammoBox = Add<Image>("ammoBox", gameplay);
        gameManager.weaponAnim = Add<Animator>("weaponAnim", gameplay);
        gameManager.baseAnim = Add<Animator>("baseAnim", gameplay);
        gameManager.baseHealth = new Image[3];
        for (int index = 0; index < gameManager.baseHealth.Length; index++)
        {
            gameManager.baseHealth[index] = Add<Image>("baseHealth[" + index + "]", gameManager.baseAnim.transform);
        }
        gameManager.pauseButton = MakeButton("PauseGame", gameplay, gameManager.PauseGame);
        player.shootButton = MakeButton("Shooting", gameplay, null);
        player.reloadButton = MakeButton("ReloadGun", gameplay, null);

        gameManager.pausedScreen = Make("pausedScreen", canvas);
        MakeButton("PauseGame", gameManager.pausedScreen.transform, gameManager.PauseGame);
        RestartButtons(gameManager, gameManager.pausedScreen.transform);

        gameManager.gameOverScreen = Make("gameOverScreen", canvas);
        Transform gameOver = gameManager.gameOverScreen.transform;
        gameManager.gameOverMessage = Label("gameOverMessage", gameOver);
        gameManager.levelScore = Label("levelScore", gameOver);
        gameManager.civilianSavesTextGameOver = Label("civilianSavesTextGameOver", gameOver);
        RestartButtons(gameManager, gameOver);

        gameManager.startCountdownScreen = Make("startCountdownScreen", canvas);
        gameManager.skipButton = Make("skipButton", canvas);
        gameManager.continueButton = MakeButton("SaveYourself", canvas, gameManager.SaveYourself).gameObject;
        foreach (GameObject hidden in new GameObject[] { gameManager.gameplayScreen, gameManager.pausedScreen, gameManager.gameOverScreen, gameManager.startCountdownScreen, gameManager.skipButton, gameManager.continueButton, gameManager.charNotifictaion })
        {
            hidden.SetActive(false);
        }
    }

    /// <summary>
    /// The main menu: scores, coins and lives, the play, character and tips buttons, and the settings, share,
    /// armory, store and out-of-lives panels, each panel an animator whose buttons sit under it.
    /// </summary>
    static void BuildMainScreen(GameManager gameManager, DailyRewardManager dailyReward, bl_SceneLoader loader, Transform canvas)
    {
        gameManager.mainScreen = Make("mainScreen", canvas);
        Transform main = gameManager.mainScreen.transform;
        gameManager.highScoreText = Label("highScoreText", main);
        gameManager.civilianSavesText = Label("civilianSavesText", main);
        gameManager.coinAmount = new Text[] { Label("coinAmount", main) };
        gameManager.currentLives = new Text[] { Label("currentLives", main) };
        gameManager.livesAreFull = new GameObject[] { Make("livesAreFull", main) };
        gameManager.timeToNextLife = Label("timeToNextLife", gameManager.livesAreFull[0].transform);
        gameManager.charNotifictaion = Make("charNotifictaion", main);
        Label("charNotifictaionText", gameManager.charNotifictaion.transform, "New character");
        dailyReward.startButton = MakeButton("JustPlay", main, gameManager.JustPlay);
        dailyReward.charButton = MakeButton("CharacterSelection", main, () =>
        {
            gameManager.CharacterSelection();
            loader.LoadLevel("Characters");
        });
        gameManager.tipsButton = MakeButton("LoadLevel(Tips)", main, () => loader.LoadLevel("Tips")).gameObject.AddComponent<Animator>();
        gameManager.highscoreButton = MakeButton("ShowLeaderboards", main, null);
        MakeButton("SettingsOpen", main, gameManager.SettingsOpen);
        MakeButton("ShareMenuOptions(false)", main, () => gameManager.ShareMenuOptions(false));
        MakeButton("OpenArmory", main, gameManager.OpenArmory);
        MakeButton("OpenStore", main, gameManager.OpenStore);

        gameManager.settingsOptions = Add<Animator>("settingsOptions", main);
        Transform settings = gameManager.settingsOptions.transform;
        gameManager.musicButton = MakeButton("Music", settings, gameManager.Music).gameObject.AddComponent<Image>();
        gameManager.sfxButton = MakeButton("SoundFX", settings, gameManager.SoundFX).gameObject.AddComponent<Image>();
        gameManager.leaderboardText = Label("leaderboardText", MakeButton("ShowGameCenter", settings, gameManager.ShowGameCenter).transform);
        MakeButton("ShareMenuOptions(true)", settings, () => gameManager.ShareMenuOptions(true));
        RestoreCaller restoreCaller = Add<RestoreCaller>("PurchaseRestore", settings);
        gameManager.restoreButton = restoreCaller.gameObject.AddComponent<Button>();
        gameManager.restoreButton.onClick.AddListener(restoreCaller.PurchaseRestore);

        gameManager.shareMenu = Add<Animator>("shareMenu", main);
        Transform share = gameManager.shareMenu.transform;
        MakeButton("SocialFaceBook", share, gameManager.SocialFaceBook);
        MakeButton("SocialTwitter", share, gameManager.SocialTwitter);
        MakeButton("SocialInstagram", share, gameManager.SocialInstagram);
        MakeButton("RateUs", share, gameManager.RateUs);

        gameManager.armoryAnim = Add<Animator>("armoryAnim", main);
        Transform armory = gameManager.armoryAnim.transform;
        MakeButton("OpenAmmoInfo(Normal)", armory, () => gameManager.OpenAmmoInfo("Normal"));
        ArmorySelection armorySelection = Add<ArmorySelection>("ArmorySelection");
        foreach ((string name, int cost) in new (string, int)[] { ("Incendiary", 10), ("Explosive", 15), ("Laser", 20) })
        {
            Button item = MakeButton("OpenAmmoInfo(" + name + ")", armory, () => gameManager.OpenAmmoInfo(name));
            string costInfo = cost + " Coins";
            armorySelection.armoryAmmo.Add(new ArmoryItems(name, false, item.gameObject.AddComponent<Image>(), Label("Counter(" + name + ")", item.transform, costInfo), costInfo, default, 0, cost));
        }
        gameManager.ammoInfoAnim = Add<Animator>("ammoInfoAnim", armory);
        Transform ammoInfo = gameManager.ammoInfoAnim.transform;
        gameManager.ammoInfoText = Label("ammoInfoText", ammoInfo);
        gameManager.ammoInfoClose = MakeButton("OpenAmmoInfo(Close)", ammoInfo, () => gameManager.OpenAmmoInfo("Close"));
        gameManager.ammoInfoSelect = MakeButton("SelectedAmmoType", ammoInfo, gameManager.SelectedAmmoType);

        gameManager.storeAnim = Add<Animator>("storeAnim", main);
        BuyCoins buyCoins = gameManager.storeAnim.gameObject.AddComponent<BuyCoins>();
        MakeButton("Buy50", buyCoins.transform, buyCoins.Buy50);
        MakeButton("Buy150", buyCoins.transform, buyCoins.Buy150);
        MakeButton("Buy300", buyCoins.transform, buyCoins.Buy300);

        gameManager.livesAreEmptyPopUp = Make("livesAreEmptyPopUp", main);
        Transform popUp = gameManager.livesAreEmptyPopUp.transform;
        gameManager.popupText = Label("popupText", popUp);
        PlayAd playAd = Add<PlayAd>("PlayAd");
        playAd.IAPAnim = gameManager.livesAreEmptyPopUp.AddComponent<Animator>();
        playAd.livesButton = MakeButton("ShowAd", popUp, playAd.ShowAd);
        MakeButton("ClosePopUp", popUp, gameManager.ClosePopUp);
    }

    /// <summary>
    /// The restart buttons of the pause and game-over screens: into a game at once, or to the menu.
    /// </summary>
    static void RestartButtons(GameManager gameManager, Transform parent)
    {
        MakeButton("RestartScene(true)", parent, () => gameManager.RestartScene(true));
        MakeButton("RestartScene(false)", parent, () => gameManager.RestartScene(false));
    }

    /// <summary>
    /// The player at the origin, with the eight characters in CharacterSelection's order: each a mesh with its
    /// animator under the player and a weapon matching the character's description. Fills CharacterList too.
    /// </summary>
    static PlayerController BuildPlayer(CharacterList characterList)
    {
        PlayerController player = Add<PlayerController>("Player");
        player.tag = "Player";
        OnClock(player.gameObject, "Root");
        Box(player.gameObject, Waist, Standing, false);
        player.laneDistance = LaneDistance;
        player.killed = Timed("killed", player.transform, 5);
        player.continued = Timed("continued", player.transform, 5);
        player.pistolFirepoint = Place(Add<LineRenderer>("pistolFirepoint", player.transform), 1, 1.5f, 0).transform;
        player.rifleFirepoint = Place(Add<LineRenderer>("rifleFirepoint", player.transform), 1, 1.2f, 0).transform;

        // Damage: Low 1, Med 2, High 3, Very High 5. Type 1 pistol, 2 and 3 rifles, 4 shotgun (shell by shell).
        (string character, string mesh, string weapon, int type, int damage, uint clipSize, string taptic)[] roster =
        {
            ("The Ranger", "ranger", "9mm Pistol", 1, 1, 12, "Light"),
            ("The Merc", "merc", "Shotgun", 4, 3, 4, "Heavy"),
            ("The Commando", "commando", "M4 Rifle", 2, 2, 30, "Medium"),
            ("The Survivor", "survivor", "Desert Eagle", 1, 3, 7, "Medium"),
            ("The Biker", "biker", "Revolver", 1, 3, 6, "Medium"),
            ("The Grunt", "grunt", "Grenade Launcher", 3, 5, 6, "Heavy"),
            ("The Scout", "scout", "Striker Shotgun", 4, 2, 12, "Heavy"),
            ("The Hunter", "hunter", ".45 Handgun", 1, 2, 8, "Light"),
        };
        player.weapons = new WeaponObject[roster.Length];
        for (int index = 0; index < roster.Length; index++)
        {
            WeaponObject weapon = ScriptableObject.CreateInstance<WeaponObject>();
            weapon.weaponName = roster[index].weapon;
            weapon.weaponType = roster[index].type;
            weapon.damage = roster[index].damage;
            weapon.clipSize = roster[index].clipSize;
            weapon.tapticVib = roster[index].taptic;
            weapon.haveExplosives = roster[index].weapon == "Grenade Launcher";
            player.weapons[index] = weapon;

            Animator animator = Add<Animator>(roster[index].mesh + "Mesh", player.transform);
            animator.gameObject.SetActive(index == 0);
            AddClipEvents(animator, weapon);
            typeof(PlayerController).GetField(roster[index].mesh + "Mesh").SetValue(player, animator.gameObject);
            typeof(PlayerController).GetField(roster[index].mesh + "Anim").SetValue(player, animator);
            characterList.characters.Add(new Characters(roster[index].character, false));
        }

        player.incendiaryRounds = Rounds("Incendiary", 1);
        player.explosiveRounds = Rounds("Explosive", 3);
        player.laserRounds = Rounds("Laser", 2);
        player.weaponEffects = new WeaponEffects[] { player.incendiaryRounds, player.explosiveRounds, player.laserRounds };
        player.explosion = Effect("explosion");

        player.knifeObject = Engine.Prefab("knifeObject");
        BulletController knife = player.knifeObject.AddComponent<BulletController>();
        player.knifeObject.AddComponent<Renderer>();
        knife.moveSpeed = 20;
        knife.damage = 3;
        OnClock(player.knifeObject, "Root");
        Box(player.knifeObject, new Vector3(0, 0, 0), new Vector3(0.5f, 0.2f, 0.2f), false);
        return player;
    }

    /// <summary>
    /// The clips of a character's animator and the events they send: a shot ends after 0.3 s; a knife throw
    /// lets the knife go at 0.2 s and ends at 0.35 s (weapon type 13); a reload ends after 1 s, except that the
    /// shotguns (type 4) load a shell and the launcher a round each 0.3 s until their scripts end it.
    /// </summary>
    static void AddClipEvents(Animator animator, WeaponObject weapon)
    {
        animator.AddClipEvent("ShotComplete", 0.3f, clip => clip.GetBool("Shoot_b") && clip.GetInteger("WeaponType_int") != 13);
        animator.AddClipEvent("KnifeThrow", 0.2f, clip => clip.GetBool("Shoot_b") && clip.GetInteger("WeaponType_int") == 13);
        animator.AddClipEvent("ShotComplete", 0.35f, clip => clip.GetBool("Shoot_b") && clip.GetInteger("WeaponType_int") == 13);
        string reload = weapon.weaponType == 4 ? "ShotgunReloadComplete" : weapon.haveExplosives ? "LauncherReloadCompete" : "ReloadComplete";
        animator.AddClipEvent(reload, reload == "ReloadComplete" ? 1f : 0.3f, clip => clip.GetBool("Reload_b"));
    }

    /// <summary>
    /// The generators that place ground, clouds, in-game scenes, enemies, civilians and ammo ahead of the
    /// player, with their prefabs; the enemies' three spawn points are the three lanes.
    /// </summary>
    static void BuildGenerators(Transform generationPoint)
    {
        GroundGenerator ground = Place(Add<GroundGenerator>("GroundGenerator"), -50, 0, 0);
        ground.theGround = new GameObject[] { Blank("Ground") };
        ground.distanceBetween = 50;
        ground.generationPoint = generationPoint;

        CloudGenerator clouds = Add<CloudGenerator>("CloudGenerator");
        clouds.clouds = new GameObject[] { Blank("Cloud") };
        clouds.spawnPoints = new Transform[] { Place(Make("spawnPoints[0]", clouds.transform).transform, 0, 30, 40), Place(Make("spawnPoints[1]", clouds.transform).transform, 40, 35, 60) };
        clouds.generationPoint = generationPoint;

        // An in-game scene starts when the camera's box meets its trigger, which sits at the camera's height.
        GameObject backgroundScene = Blank("BackgroundScene");
        backgroundScene.AddComponent<PlaySceneManager>();
        OnClock(backgroundScene, "Root");
        Box(backgroundScene, new Vector3(0, 10, 0), new Vector3(2, 2, 2), true);
        Timed("baseScene", backgroundScene.transform, 10);
        BackgroundElements background = Place(Add<BackgroundElements>("BackgroundElements"), 40, 0, -15);
        OnClock(background.gameObject, "Root");
        background.bgElements = new GameObject[] { backgroundScene };
        background.generationPoint = generationPoint;

        EnemyGenerator enemies = Place(Add<EnemyGenerator>("EnemyGenerator"), 30, 0, 0);
        OnClock(enemies.gameObject, "Root");
        enemies.spawnPoint = new Transform[3];
        for (int lane = 0; lane < 3; lane++)
        {
            enemies.spawnPoint[lane] = Place(Make("spawnPoint[" + lane + "]", enemies.transform).transform, 0, 0, (lane - 1) * LaneDistance);
        }
        enemies.generationPoint = generationPoint;
        enemies.minDistance = 15;
        enemies.maxDistance = 25;
        enemies.waveIncreaseDistance = 100;
        enemies.pickupAmmo = Pickup("pickupAmmo", "AmmoBox");
        GameObject blood = Effect("blood");
        GameObject knifePickup = Pickup("knifePickup", "KnifePickup");
        enemies.theEnemy = new GameObject[] { Enemy("Walker", 3, 2, 10, blood, knifePickup), Enemy("Runner", 2, 4, 15, blood, knifePickup), Enemy("Brute", 6, 1.5f, 25, blood, knifePickup), Enemy("Crawler", 4, 3, 20, blood, knifePickup) };
        enemies.civies = new GameObject[] { Civilian("MaleCivilian", false, blood), Civilian("FemaleCivilian", true, blood) };
    }

    /// <summary>
    /// An enemy prefab: a Shootable body, and in front of it (toward -x) the trigger deathBox that catches the
    /// player, with its kill and release timelines.
    /// </summary>
    static GameObject Enemy(string name, int health, float moveSpeed, uint points, GameObject blood, GameObject knifePickup)
    {
        EnemyController enemy = Body<EnemyController>(name, "Enemy", health, blood);
        enemy.moveSpeed = moveSpeed;
        enemy.points = points;
        enemy.knifePickup = knifePickup;
        enemy.anim = enemy.GetComponentInChildren<Animator>();
        enemy.deathBox = Box(enemy.gameObject, new Vector3(-1, 1, 0), Standing, true);
        enemy.killPlayer = Timed("killPlayer", enemy.transform, 5);
        enemy.playerSaved = Timed("playerSaved", enemy.transform, 3);
        return enemy.gameObject;
    }

    /// <summary>
    /// A civilian prefab running to the base at 4 a second.
    /// </summary>
    static GameObject Civilian(string name, bool female, GameObject blood)
    {
        CivilianRunAway civilian = Body<CivilianRunAway>(name, "Civilian", 1, blood);
        civilian.runSpeed = 4;
        civilian.female = female;
        return civilian.gameObject;
    }

    /// <summary>
    /// A prefab with a health script on the Shootable layer, timed by the Enemy clock: its body box, its chest and
    /// a mesh child with the animator.
    /// </summary>
    static T Body<T>(string name, string tag, int health, GameObject blood) where T : HealthController
    {
        GameObject body = Engine.Prefab(name);
        body.tag = tag;
        body.layer = LayerMask.NameToLayer("Shootable");
        T character = body.AddComponent<T>();
        OnClock(body, "Enemy");
        Box(body, Waist, Standing, false);
        character.health = health;
        character.blood = blood;
        character.chest = Place(Make("chest", body.transform).transform, 0, 1.5f, 0);
        Add<SkinnedMeshRenderer>("mesh", body.transform).gameObject.AddComponent<Animator>();
        return character;
    }

    /// <summary>
    /// A special ammo and its effect.
    /// </summary>
    static WeaponEffects Rounds(string name, int additionalDamage)
    {
        WeaponEffects rounds = ScriptableObject.CreateInstance<WeaponEffects>();
        rounds.effectName = name;
        rounds.effect = Effect(name + "Effect");
        rounds.additionalDamage = additionalDamage;
        return rounds;
    }

    /// <summary>
    /// A pickup prefab: a trigger with its tag.
    /// </summary>
    static GameObject Pickup(string name, string tag)
    {
        GameObject pickup = Blank(name);
        pickup.tag = tag;
        Box(pickup, Waist, Standing, true);
        return pickup;
    }

    /// <summary>
    /// A particle effect prefab.
    /// </summary>
    static GameObject Effect(string name)
    {
        GameObject effect = Blank(name);
        effect.AddComponent<ParticleSystem>();
        return effect;
    }

    /// <summary>
    /// A placeholder prefab removed once it is behind the DestructionPoint.
    /// </summary>
    static GameObject Blank(string name)
    {
        GameObject blank = Engine.Prefab(name);
        blank.AddComponent<DestroyOffScreen>();
        return blank;
    }

    /// <summary>
    /// A global clock of the Timekeeper.
    /// </summary>
    static GlobalClock MakeClock(string key, Transform timekeeper, string parentKey)
    {
        GlobalClock clock = Add<GlobalClock>(key, timekeeper);
        clock.key = key;
        clock.parentKey = parentKey;
        return clock;
    }

    /// <summary>
    /// Puts the object on the global clock with that key.
    /// </summary>
    static void OnClock(GameObject target, string key)
    {
        target.AddComponent<Timeline>().globalClockKey = key;
    }

    /// <summary>
    /// A timeline of that duration in seconds.
    /// </summary>
    static PlayableDirector Timed(string name, Transform parent, double duration)
    {
        PlayableDirector director = Add<PlayableDirector>(name, parent);
        director.duration = duration;
        return director;
    }

    /// <summary>
    /// A box collider on the object.
    /// </summary>
    static BoxCollider Box(GameObject target, Vector3 center, Vector3 size, bool isTrigger)
    {
        BoxCollider box = target.AddComponent<BoxCollider>();
        box.center = center;
        box.size = size;
        box.isTrigger = isTrigger;
        return box;
    }

    /// <summary>
    /// Sets the position relative to the parent.
    /// </summary>
    static T Place<T>(T component, float x, float y, float z) where T : Component
    {
        component.transform.localPosition = new Vector3(x, y, z);
        return component;
    }
}
