/*
 * Drives the level scenes end to end. Each test sets the saved level, car or unlock state through
 * Preferences.Instance and loads a scene through the SceneTest helpers. It then advances Engine
 * time with Run or Step and asserts on objects found by name or tag, on the GameManager and Player
 * fields, and on the printed SDK lines. Most timings are pinned by running just short of a moment
 * and then just past it, so a delay of 1 second is checked at 0.9 and 1.1.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : SceneTest
{
    GameManager manager;
    Player player;

    /// <summary>
    /// The level is stored before the load, so the level scene opens on it. manager and player are
    /// found again after every load, because a load clears the previous scene's objects and old
    /// references would point at dead ones.
    /// </summary>
    void LoadLevel(int level)
    {
        Preferences.Instance.Level = level;
        Load("Environment1");
        manager = Object.FindObjectOfType<GameManager>();
        player = Object.FindObjectOfType<Player>();
    }

    [Fact]
    public void LoadingPicksTheLevelsSceneAndFillsTheBarFirst()
    {
        Preferences.Instance.Level = 3;
        Load("LoadingSciene");
        Slider bar = Object.FindObjectOfType<Slider>();
        // The native ad is expected between 0.9 and 1.1 seconds after the loading scene opens.
        Engine.Run(0.9f);
        Assert.DoesNotContain("ShowNative", Output);
        Engine.Run(0.2f);
        Assert.Contains("ShowNative", Output);
        // At 4.1 seconds the bar is part way and the loading scene is still active. By 7.1 seconds
        // the bar is full, the ad is hidden and level 3 has opened Environment2.
        Engine.Run(3f);
        Assert.InRange(bar.value, 0.1f, 0.9f);
        Assert.DoesNotContain("HideNative", Output);
        Assert.Equal("LoadingSciene", ActiveScene);
        Engine.Run(3f);
        Assert.Equal(1f, bar.value);
        Assert.Contains("HideNative", Output);
        Assert.Equal("Environment2", ActiveScene);

        // Levels 2 and 6 open Environment1 and Environment3. Six seconds is past the whole load
        // timed above.
        foreach ((int level, string scene) in new[] { (2, "Environment1"), (6, "Environment3") })
        {
            Preferences.Instance.Level = level;
            Load("LoadingSciene");
            Engine.Run(6f);
            Assert.Equal(scene, ActiveScene);
        }
    }

    [Fact]
    public void LevelStartsWithTheChosenLevelCarAndPositions()
    {
        Preferences.Instance.PlayerNo = 2;
        LoadLevel(3);
        // Only the object at the chosen index is active. The car body's material is the one at
        // index PlayerNo, 2 here.
        for (int i = 0; i < manager.levels.Length; i++)
            Assert.Equal(i == 3, manager.levels[i].activeSelf);
        Assert.Same(manager.bodyMaterials[2], manager.body[0].material);
        Assert.Equal(manager.playerPosition.position, manager.player.transform.position);
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
        Assert.Equal(3, enemies.Length);
        for (int i = 0; i < enemies.Length; i++)
            Assert.Equal(manager.enemyPositions[i].position, enemies[i].transform.position);
        // Saved level 3 is logged as "Level : 4", so the logged number is one above the stored
        // one.
        Assert.Contains("LogScreen Level : 4", Output);

        // The blank screen is still up at 0.5 seconds and gone by 0.7.
        Assert.True(manager.blankScreen.activeSelf);
        Engine.Run(0.5f);
        Assert.True(manager.blankScreen.activeSelf);
        Engine.Run(0.2f);
        Assert.False(manager.blankScreen.activeSelf);
    }

    [Fact]
    public void RammingScoresByTheEnemysSpeedAndEnemyHitPartsHurtThePlayer()
    {
        LoadLevel(2);
        HitPart hitPart = Get<HitPart>("PlayerHitPart");
        Enemy enemy = Get<Enemy>("Enemy3.1");
        // The rows run one after another on the same enemy. At speed 7 the score becomes 701 and
        // the enemy's health 0.6. At speed 3 it adds 502 and the health falls another 0.3. At 2.9
        // neither changes, so the cutoff lies between 2.9 and 3 and scoreToAdd keeps a running
        // total.
        foreach ((float speed, int score, float health) in new[] { (7f, 701, 0.6f), (3f, 1203, 0.3f), (2.9f, 1203, 0.3f) })
        {
            enemy.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, speed);
            Trigger("PlayerHitPart", "Enemy3.1");
            Assert.Equal(score, hitPart.scoreToAdd);
            Assert.Equal(health, enemy.enemyhealth, 4);
        }
        Assert.Equal("1203", player.scoreText.text);

        // The first enemy hit leaves the player at 94. A second hit at speed 1.9 takes 3 more, so
        // slower hits still hurt, but less, and the slider follows the health.
        player.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 2f);
        Trigger("EnemyHitPart3.1", "PlayerCar");
        Assert.Equal(94, player.playerHealth);
        player.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 1.9f);
        Trigger("EnemyHitPart3.1", "PlayerCar");
        Assert.Equal(91, player.playerHealth);
        Assert.Equal(91f, player.playerSlider.value);
    }

    [Fact]
    public void GunFiresAfterOneSecondThenEveryFiveAndBulletsHitOrExpire()
    {
        LoadLevel(0);
        Transform gun = GameObject.Find("Gun").transform;
        // The first shot comes between 0.9 and 1.1 seconds. It starts at the Muzzle, moves at 80
        // along the gun's up, and plays one clip on the Canvas audio source.
        Engine.Run(0.9f);
        Assert.Null(GameObject.Find("Bullet(Clone)"));
        Engine.Run(0.2f);
        GameObject bullet = GameObject.Find("Bullet(Clone)");
        Assert.Equal(GameObject.Find("Muzzle").transform.position, bullet.transform.position);
        Assert.Equal(gun.up * 80f, bullet.GetComponent<Rigidbody>().velocity);
        Assert.Single(Get<AudioSource>("Canvas").played);

        // A bullet that strikes an enemy is gone one frame later and leaves that enemy at 0.5
        // health.
        Collide("Bullet(Clone)", "Enemy1.1");
        Engine.Step(Engine.FrameTime);
        Assert.Null(GameObject.Find("Bullet(Clone)"));
        Assert.Equal(0.5f, Get<Enemy>("Enemy1.1").enemyhealth);

        // The next shot comes about 5 seconds after the first. The 3 seconds after it, with no
        // hit, are enough for that bullet to disappear by itself.
        Engine.Run(4.8f);
        Assert.Null(GameObject.Find("Bullet(Clone)"));
        Engine.Run(0.2f);
        Assert.NotNull(GameObject.Find("Bullet(Clone)"));
        Engine.Run(3f);
        Assert.Null(GameObject.Find("Bullet(Clone)"));
    }

    [Fact]
    public void HazardsHurtByLevelAndTheKillZoneEndsACarAtOnce()
    {
        LoadLevel(5);
        // On level 5 a hurdle and a bomb each take 3, giving 97 and then 94.
        Collide("PlayerCar", "Hurdle");
        Assert.Equal(97, player.playerHealth);
        Collide("PlayerCar", "Bomb");
        Assert.Equal(94, player.playerHealth);
        // The kill zone removes an enemy within a frame and counts it as a kill. For the player it
        // sets health straight to 0.
        Collide("Enemy6.1", "Destroy");
        Engine.Step(Engine.FrameTime);
        Assert.Null(GameObject.Find("Enemy6.1"));
        Assert.Equal("1", Get<Text>("KillsText").text);
        Collide("PlayerCar", "Destroy");
        Assert.Equal(0, player.playerHealth);

        // On level 6 a single bomb leaves a fresh car at 0.
        LoadLevel(6);
        Collide("PlayerCar", "Bomb");
        Assert.Equal(0, player.playerHealth);
    }

    [Fact]
    public void KilledEnemiesExplodeAndTheMissionsKillCountCompletesTheLevel()
    {
        LoadLevel(2);
        // Each enemy is killed after 2.1 more seconds of play. It is gone a frame later, and the
        // kill text counts 1, 2, 3.
        for (int i = 1; i <= 3; i++)
        {
            Engine.Run(2.1f);
            Assert.False(manager.dailLevelComplete.activeSelf);
            Get<Enemy>("Enemy3." + i).DamageEnemy(1f);
            Engine.Step(Engine.FrameTime);
            Assert.Null(GameObject.Find("Enemy3." + i));
            Assert.Equal(i.ToString(), Get<Text>("KillsText").text);
        }
        // After all three kills, explosion and wreck clones exist and the Explosion clip has
        // played three times. The complete dialog shows within 2.1 seconds of the last kill.
        Assert.NotNull(GameObject.Find("Explosion(Clone)"));
        Assert.NotNull(GameObject.Find("Wreck(Clone)"));
        Assert.Equal(3, Get<AudioSource>("Canvas").played.Count(clip => clip.name == "Explosion"));
        Engine.Run(2.1f);
        Assert.True(manager.dailLevelComplete.activeSelf);
    }

    [Fact]
    public void LevelCompleteSavesTheScoreAndUnlocksOnlyPastTheHighestLevel()
    {
        Preferences.Instance.UnlockLevel = 1;
        LoadLevel(1);
        Get<HitPart>("PlayerHitPart").scoreToAdd = 1500;
        // Completing level 1 with UnlockLevel 1 saves the 1500 points and raises UnlockLevel to 2.
        manager.LevelCompleteFun();
        Assert.Equal(1500, Preferences.Instance.Score);
        Assert.Equal(2, Preferences.Instance.UnlockLevel);
        // The complete dialog appears between 1.9 and 2.1 seconds. It stops time and hides the
        // gameplay panel.
        Engine.Run(1.9f);
        Assert.False(manager.dailLevelComplete.activeSelf);
        Engine.Run(0.2f);
        Assert.True(manager.dailLevelComplete.activeSelf);
        Assert.False(manager.dailGamePlay.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(manager.nextButton.activeSelf);

        // Replaying level 1 once UnlockLevel is 2 leaves UnlockLevel unchanged. Only finishing the
        // highest unlocked level raises it.
        LoadLevel(1);
        manager.LevelCompleteFun();
        Assert.Equal(2, Preferences.Instance.UnlockLevel);

        // Finishing level 10 unlocks nothing past 10 and hides Next. Main and Replay are placed at
        // x = -235 and 235, y = -254.
        Preferences.Instance.UnlockLevel = 10;
        LoadLevel(10);
        manager.LevelCompleteFun();
        Assert.Equal(10, Preferences.Instance.UnlockLevel);
        Assert.False(manager.nextButton.activeSelf);
        Assert.Equal(new Vector2(-235f, -254f), manager.mainButton.GetComponent<RectTransform>().anchoredPosition);
        Assert.Equal(new Vector2(235f, -254f), manager.replayButton.GetComponent<RectTransform>().anchoredPosition);
    }

    [Fact]
    public void LevelCompleteButtonsGoToTheNextLevelReplayOrTheMenu()
    {
        LoadLevel(1);
        // The test checks one frame after each button press. Time is set to 0 first, and the main
        // menu path must bring timeScale back to 1.
        Time.timeScale = 0f;
        manager.BtnNext();
        Engine.Step(Engine.FrameTime);
        Assert.Equal(2, Preferences.Instance.Level);
        Assert.Equal("LoadingSciene", ActiveScene);

        LoadLevel(1);
        manager.BtnReplay();
        Engine.Step(Engine.FrameTime);
        Assert.Equal(1, Preferences.Instance.Level);
        Assert.Equal("LoadingSciene", ActiveScene);

        LoadLevel(1);
        Time.timeScale = 0f;
        manager.BtnMainMenu();
        Engine.Step(Engine.FrameTime);
        Assert.Equal("MainMenu", ActiveScene);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void PlayerDeathStopsTheEnemiesAndShowsGameOver()
    {
        Preferences.Instance.UnlockLevel = 2;
        LoadLevel(2);
        // One frame after death every enemy's car controller is off and its AI follows waypoints.
        // Game over shows within 2.1 seconds.
        player.DamagePlayer(100);
        Engine.Step(Engine.FrameTime);
        foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
        {
            Assert.False(enemy.GetComponent<RCC_CarControllerV3>().enabled);
            Assert.Equal(RCC_AICarController.AIType.FollowWaypoints, enemy.GetComponent<RCC_AICarController>()._AIType);
        }
        Engine.Run(2.1f);
        Assert.True(manager.gameOver.activeSelf);
        Assert.False(manager.dailGamePlay.activeSelf);

        // Level 2 with UnlockLevel 2 would raise UnlockLevel to 3 under the rule shown above.
        // After the death, completing the level saves no score and unlocks nothing.
        Get<HitPart>("EnemyHitPart3.1").scoreToAdd = 999;
        manager.LevelCompleteFun();
        Assert.Equal(0, Preferences.Instance.Score);
        Assert.Equal(2, Preferences.Instance.UnlockLevel);
    }

    [Fact]
    public void DriverHitByAnythingButTheKillZoneEndsTheGame()
    {
        LoadLevel(0);
        PlayerDead driver = Get<PlayerDead>("Driver");
        // The kill zone touching the driver does not kill.
        Trigger("Driver", "Destroy");
        Assert.False(driver.animator.GetBool("Dead"));

        // A hurdle hitting the driver at speed 9 kills. It removes the wheels and the car
        // controller, stops the body, disables the Player and plays the boo sound.
        player.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 9f);
        Trigger("Driver", "Hurdle");
        Engine.Step(Engine.FrameTime);
        Assert.True(driver.animator.GetBool("Dead"));
        Assert.Empty(player.GetComponentsInChildren<RCC_WheelCollider>());
        Assert.Null(player.GetComponent<RCC_CarControllerV3>());
        Assert.Equal(0f, player.GetComponent<Rigidbody>().velocity.magnitude);
        Assert.False(player.enabled);
        Assert.Contains(driver.booSound, driver.audioSource.played);

        // Entering the terrain after the crash leaves the snow spray off.
        Trigger("_particles", "Terrain");
        Engine.Run(2.1f);
        Assert.False(GameObject.Find("_particles").GetComponent<SnowCreator>().snowParticle2.activeSelf);
        Assert.True(manager.gameOver.activeSelf);
    }

    [Fact]
    public void PauseStopsTimeAndResumeRestoresItOnlyAfterAPause()
    {
        LoadLevel(0);
        // A resume with no pause before it is expected to print HideBanner once. Time is not
        // checked at that point.
        manager.BtnResume();
        Assert.Equal(1, Count("HideBanner"));

        manager.BtnPause();
        Assert.Equal(0f, Time.timeScale);
        Assert.True(manager.dailPause.activeSelf);
        Assert.False(manager.dailGamePlay.activeSelf);
        manager.BtnResume();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(manager.dailPause.activeSelf);
        Assert.True(manager.dailGamePlay.activeSelf);
    }

    [Fact]
    public void DriverLeansWithTheSteering()
    {
        LoadLevel(0);
        RCC_CarControllerV3 car = player.GetComponent<RCC_CarControllerV3>();
        Animator animator = Get<Animator>("Driver");
        // Steering -0.5 sets MoveLeft, 0.5 sets MoveRight, and 0 clears both.
        foreach ((float steer, bool left, bool right) in new[] { (-0.5f, true, false), (0.5f, false, true), (0f, false, false) })
        {
            car.steerInput = steer;
            Engine.Step(Engine.FrameTime);
            Assert.Equal(left, animator.GetBool("MoveLeft"));
            Assert.Equal(right, animator.GetBool("MoveRight"));
        }
    }

    [Fact]
    public void TrackScrollsOnlyAboveSpeedOne()
    {
        LoadLevel(0);
        Material track = Get<Renderer>("Track").material;
        // At speed 1 the texture does not move.
        player.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 1f);
        Engine.Step(Engine.FrameTime);
        Assert.Equal(0f, track.mainTextureOffset.x);
        // At speed 2 the offset equals Time.time times 5, so it is set from the clock rather than
        // built up from speed.
        player.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 2f);
        Engine.Step(Engine.FrameTime);
        Assert.Equal(Time.time * 5f, track.mainTextureOffset.x, 4);
    }

    [Fact]
    public void SnowShowsOnTheTerrainAtSpeedFiveOrMore()
    {
        LoadLevel(0);
        GameObject spray = GameObject.Find("_particles").GetComponent<SnowCreator>().snowParticle2;
        RCC_CarControllerV3 car = player.GetComponent<RCC_CarControllerV3>();
        // Speed 5 alone does not start the spray without terrain contact. Inside the terrain, 5
        // turns it on and 4.9 turns it off, so the threshold includes 5. Leaving the terrain turns
        // it off even at 5.
        car.speed = 5f;
        Engine.Step(Engine.FrameTime);
        Assert.False(spray.activeSelf);
        Trigger("_particles", "Terrain");
        Engine.Step(Engine.FrameTime);
        Assert.True(spray.activeSelf);
        car.speed = 4.9f;
        Engine.Step(Engine.FrameTime);
        Assert.False(spray.activeSelf);
        car.speed = 5f;
        Trigger("_particles", "Terrain", "OnTriggerExit");
        Engine.Step(Engine.FrameTime);
        Assert.False(spray.activeSelf);
    }

    [Fact]
    public void BodyParticlesShowAndHideTogether()
    {
        LoadLevel(0);
        CarBodyParticles particles = Get<CarBodyParticles>("BodyParticles");
        // All the particle objects turn on and off together with one call.
        particles.ActivateParticles(true);
        Assert.All(particles.particles, particle => Assert.True(particle.activeSelf));
        particles.ActivateParticles(false);
        Assert.All(particles.particles, particle => Assert.False(particle.activeSelf));
    }
}
