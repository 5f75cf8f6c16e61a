// The host's scenes: each time SceneManager.sceneLoaded names one, its objects are built here with
// the game's own components, their public fields wired as the Unity scene would. Blank objects and
// assets stand in for art and sound.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>Enemies in each of the 11 levels: the kills its mission asks for.</summary>
    static readonly int[] enemiesInLevel = { 1, 1, 3, 3, 4, 4, 3, 4, 4, 5, 5 };
    /// <summary>
    /// One entry per car, and the index is the car. The length also sets how many body materials,
    /// price labels and health objects are made. The strings themselves become the price labels'
    /// text.
    /// </summary>
    static readonly string[] carPrices = { "0", "3000", "5000", "7000", "10000" };
    static bool registered;

    public static void Register()
    {
        // The guard keeps a second Register from adding a second handler, which would build every
        // scene twice.
        if (!registered)
            SceneManager.sceneLoaded += (scene, mode) => Build(scene.name);
        registered = true;
    }

    static void Build(string scene)
    {
        // A scene name not listed builds nothing. "LoadingSciene" is matched exactly as spelled.
        switch (scene)
        {
            case "Splash":
                Make("Splash").AddComponent<PlayMovieOnSpace>();
                break;
            case "MainMenu":
                MainMenu();
                break;
            case "LoadingSciene":
                // The loading slider is made at the scene root, not under the Loading object.
                Make("Loading").AddComponent<Loading>().load = Make<Slider>("LoadingBar", null);
                break;
            case "Environment1":
            case "Environment2":
            case "Environment3":
                Environment();
                break;
        }
    }

    /// <summary>A button gets a RectTransform, as a UI object does.</summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        // SetActive comes after parenting, so an object made active under an inactive parent is
        // still not active in the hierarchy.
        GameObject go = new GameObject(name, name.EndsWith("Button") ? new[] { typeof(RectTransform) } : new Type[0]) { tag = tag };
        if (parent != null)
            go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }

    static T Make<T>(string name, GameObject parent, bool active = true) where T : Component, new()
    {
        return Make(name, parent, active).AddComponent<T>();
    }

    static Text Label(string name, GameObject parent, string text)
    {
        Text label = Make<Text>(name, parent);
        label.text = text;
        return label;
    }

    static Material[] BodyMaterials()
    {
        // Body0 to Body4, one per car price. Each call makes new materials, so the menu and the
        // level scenes hold separate sets.
        Material[] materials = new Material[carPrices.Length];
        for (int i = 0; i < materials.Length; i++)
            materials[i] = new Material { name = "Body" + i };
        return materials;
    }

    static void MainMenu()
    {
        GameObject canvas = Make("Canvas");
        AudioSource audio = canvas.AddComponent<AudioSource>();
        CanvasMenu menu = canvas.AddComponent<CanvasMenu>();
        menu.buttonSound = new AudioClip { name = "Click" };
        // Only MainMenuPanel starts shown. The help, exit and rate-us panels start hidden, as do
        // the level and car panels below.
        menu.mainMenu = Make("MainMenuPanel", canvas);
        menu.helpScreen = Make("HelpPanel", canvas, false);
        menu.exitMenu = Make("ExitPanel", canvas, false);
        menu.rateUsMenu = Make("RateUsPanel", canvas, false);

        // HelpToggle carries both SwitchPanels and a Toggle, so "toggle HelpToggle on" sets that
        // Toggle. Its HelpControls page starts shown and HelpMissions starts hidden.
        SwitchPanels help = Make("HelpToggle", menu.helpScreen).AddComponent<SwitchPanels>();
        help.gameObject.AddComponent<Toggle>();
        help.Menu = Make("HelpControls", menu.helpScreen);
        help.Panel = Make("HelpMissions", menu.helpScreen, false);

        LevelSelection levels = Make<LevelSelection>("LevelPanel", canvas, false);
        // The chained assignment makes the menu's field and the panel's own field both refer to
        // the level panel itself.
        menu.dailLevelSelection = levels.dailLevelSelection = levels.gameObject;
        levels.dailMainMenu = menu.mainMenu;
        levels.audioSource = audio;
        levels.buttonSound = menu.buttonSound;
        levels.lockSprite = new Sprite { name = "Lock" };
        // One button per level, Level1Button to Level11Button. The names end in "Button", so each
        // gets a RectTransform, and each also gets an Image.
        levels.levels = new Button[enemiesInLevel.Length];
        for (int i = 0; i < levels.levels.Length; i++)
        {
            levels.levels[i] = Make<Button>("Level" + (i + 1) + "Button", levels.gameObject);
            levels.levels[i].gameObject.AddComponent<Image>();
        }

        PlayerSelection cars = Make<PlayerSelection>("CarPanel", canvas, false);
        // The car panel has its own AudioSource, separate from the canvas one that the level panel
        // uses.
        cars.gameObject.AddComponent<AudioSource>();
        menu.playerSelection = levels.dailPlayerSelection = cars.gameObject;
        cars.buttonSound = menu.buttonSound;
        cars.scoreText = Label("PointsText", cars.gameObject, "");
        cars.btnPrevous = Make<Button>("PreviousButton", cars.gameObject);
        // The previous button starts disabled, which "look" shows as "disabled".
        cars.btnPrevous.enabled = false;
        cars.btnNext = Make<Button>("NextButton", cars.gameObject);
        // Start and Buy are plain objects rather than Button components; BuyButton starts hidden.
        cars.btnStart = Make("StartButton", cars.gameObject);
        cars.btnBuy = Make("BuyButton", cars.gameObject, false);
        cars.carsPricesObject = new GameObject[carPrices.Length];
        cars.carsHealht = new GameObject[carPrices.Length];
        for (int i = 0; i < carPrices.Length; i++)
        {
            cars.carsPricesObject[i] = Label("Price" + i, cars.gameObject, carPrices[i]).gameObject;
            // Only the first car's health object starts active.
            cars.carsHealht[i] = Make("Health" + i, cars.gameObject, i == 0);
        }
        cars.bodyMaterials = BodyMaterials();
        // The showroom car sits at the scene root, outside the canvas. Its renderer starts with
        // the first car's material.
        GameObject showroomCar = Make("ShowroomCar");
        showroomCar.AddComponent<RotatePlayer>();
        cars.body = new[] { showroomCar.AddComponent<MeshRenderer>() };
        cars.body[0].material = cars.bodyMaterials[0];
    }

    static void Environment()
    {
        // The same layout is built for all three environment scenes.
        GameObject canvas = Make("Canvas");
        AudioSource audio = canvas.AddComponent<AudioSource>();
        AudioClip explosionSound = new AudioClip { name = "Explosion" };
        GameManager manager = Make<GameManager>("GameManager", null);
        manager.buttonSound = new AudioClip { name = "Click" };
        // All four play panels and the blank screen start hidden. The GameManager is a root object
        // of its own, not under the canvas.
        manager.dailGamePlay = Make("GamePlayPanel", canvas, false);
        manager.dailPause = Make("PausePanel", canvas, false);
        manager.gameOver = Make("GameOverPanel", canvas, false);
        manager.dailLevelComplete = Make("LevelCompletePanel", canvas, false);
        manager.nextButton = Make("NextButton", manager.dailLevelComplete);
        manager.replayButton = Make("ReplayButton", manager.dailLevelComplete);
        manager.mainButton = Make("MainMenuButton", manager.dailLevelComplete);
        manager.blankScreen = Make("BlankScreen", canvas, false);
        manager.bodyMaterials = BodyMaterials();

        // The Prefabs root is inactive, so the bullet, explosion and wreck templates under it are
        // not active in the hierarchy. The engine therefore never wakes or updates the template
        // Bullet.
        GameObject prefabs = Make("Prefabs", null, false);
        GameObject bullet = Make("Bullet", prefabs);
        bullet.AddComponent<Bullet>();
        bullet.AddComponent<Rigidbody>();
        bullet.AddComponent<Collider>();
        GameObject explosion = Make("Explosion", prefabs);
        GameObject wreck = Make("Wreck", prefabs);

        // Tagged "MainPlayer", unlike every other object, which keeps the default tag unless one
        // is passed.
        GameObject car = Make("PlayerCar", null, true, "MainPlayer");
        manager.player = car;
        manager.playerPosition = Make("PlayerStart").transform;
        manager.playerPosition.position = new Vector3(0f, 0f, -20f);
        manager.body = new[] { car.AddComponent<MeshRenderer>() };
        car.AddComponent<Rigidbody>();
        car.AddComponent<Collider>();
        car.AddComponent<RCC_CarControllerV3>();
        Player player = car.AddComponent<Player>();
        player.playerSlider = Make<Slider>("PlayerHealth", manager.dailGamePlay);
        player.scoreText = Label("ScoreText", manager.dailGamePlay, "");
        player.audioSource = audio;
        player.explosionSound = explosionSound;
        player.explodParticles = explosion;
        player.destroyedBody = wreck;
        FiringSystem gun = Make<FiringSystem>("Gun", car);
        gun.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
        gun.bulletPref = bullet;
        gun.fireSound = new AudioClip { name = "Fire" };
        gun.bulletPosition = Make("Muzzle", gun.gameObject).transform;
        gun.bulletPosition.position = new Vector3(0f, 1f, 2f);

        // Driver holds PlayerDead, PlayerConterll and a Collider; both scripts are given the same
        // Animator.
        PlayerDead driver = Make<PlayerDead>("Driver", car);
        driver.animator = driver.gameObject.AddComponent<Animator>();
        driver.gameObject.AddComponent<PlayerConterll>().animator = driver.animator;
        driver.gameObject.AddComponent<Collider>();
        driver.audioSource = audio;
        driver.booSound = new AudioClip { name = "Boo" };

        SnowCreator snow = Make<SnowCreator>("_particles", car);
        snow.isSelf = true;
        snow.snowParticle = Make("Snow", snow.gameObject);
        // The spray particle starts hidden and only the snow particle is active.
        snow.snowParticle2 = Make("SnowSpray", snow.gameObject, false);
        foreach (string wheel in new[] { "WheelFL", "WheelFR", "WheelRL", "WheelRR" })
            Make<RCC_WheelCollider>(wheel, car);
        ChainMove track = Make<ChainMove>("Track", car);
        track.gameObject.AddComponent<MeshRenderer>().material = new Material { name = "Track" };
        CarBodyParticles sparks = Make<CarBodyParticles>("BodyParticles", car);
        // Sparks and smoke both start hidden.
        sparks.particles = new[] { Make("Sparks", sparks.gameObject, false), Make("Smoke", sparks.gameObject, false) };

        // Five starts, the most enemies any level has. They sit at x = 10i - 20, that is -20, -10,
        // 0, 10 and 20, all at z 30.
        manager.enemyPositions = new Transform[5];
        for (int i = 0; i < manager.enemyPositions.Length; i++)
        {
            manager.enemyPositions[i] = Make("EnemyStart" + (i + 1)).transform;
            manager.enemyPositions[i].position = new Vector3(10f * i - 20f, 0f, 30f);
        }
        // All eleven missions share these two labels; kills start at "0".
        Text kills = Label("KillsText", manager.dailGamePlay, "0");
        Text target = Label("TargetText", manager.dailGamePlay, "");
        manager.levels = new GameObject[enemiesInLevel.Length];
        for (int i = 0; i < manager.levels.Length; i++)
        {
            // Each level is an inactive root object holding its enemies, so none of them takes
            // part in frames until that level is activated.
            MissionAI mission = Make<MissionAI>("Level" + (i + 1), null, false);
            manager.levels[i] = mission.gameObject;
            // The mission is clamped to the last value: levels 1 to 10 (i from 0 to 9) get
            // Mission1 to Mission10, and level 11 (i = 10) also gets Mission10.
            mission.mission = (Mission)Math.Min(i, (int)Mission.Mission10);
            mission.killed = kills;
            mission.totalEnemies = target;
            for (int k = 1; k <= enemiesInLevel[i]; k++)
            {
                // Level then enemy number: the second enemy of level 3 is "3.2", giving Enemy3.2,
                // EnemyHealth3.2 and EnemyHitPart3.2 for commands to name.
                string number = (i + 1) + "." + k;
                Enemy enemy = Make("Enemy" + number, mission.gameObject, true, "Enemy").AddComponent<Enemy>();
                enemy.enemySlider = Make<Image>("EnemyHealth" + number, enemy.gameObject);
                enemy.destroyedBody = wreck;
                enemy.explodParticles = explosion;
                enemy.explosionSound = explosionSound;
                enemy.gameObject.AddComponent<RCC_CarControllerV3>();
                enemy.gameObject.AddComponent<RCC_AICarController>();
                enemy.gameObject.AddComponent<Rigidbody>();
                enemy.gameObject.AddComponent<Collider>();
                Make("EnemyHitPart" + number, enemy.gameObject, true, "HitPartEnemy").AddComponent<HitPart>().gameObject.AddComponent<Collider>();
            }
        }
        // Made after the enemies' hit parts, so a search for any hit part finds an enemy's first.
        HitPart hitPart = Make<HitPart>("PlayerHitPart", car);
        // This flag marks the one hit part that belongs to the player.
        hitPart.isSelfPlayer = true;
        hitPart.gameObject.AddComponent<Collider>();

        GameObject ground = Make("Terrain", null, true, "Terrain");
        ground.AddComponent<Collider>();
        // The resolution must be set first. The default alphamap is 0 by 0, and copying a 1 by 1
        // map into it would throw ArgumentException. The single cell gives full weight to the
        // first of two layers.
        TerrainData data = new TerrainData { size = new Vector3(1000f, 50f, 1000f), alphamapResolution = 1 };
        data.SetAlphamaps(0, 0, new float[,,] { { { 1f, 0f } } });
        ground.AddComponent<Terrain>().terrainData = data;
        // Each hazard is a root object with a Collider, tagged with its own name.
        foreach (string hazard in new[] { "Hurdle", "Bomb", "Destroy" })
            Make(hazard, null, true, hazard).AddComponent<Collider>();
    }
}
