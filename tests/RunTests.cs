/*
 * Plays runs in the Desert scene through player commands and checks the running game: countdown,
 * lanes, camera and scenery, three characters' weapons and ammo counts, enemies and waves,
 * civilians, base blocks, death and the single continue, pause, restart, focus loss and the
 * special ammo types. StartRun opens the scene with a chosen character pref, closes the reward
 * panel, presses JustPlay and waits out the countdown. Fire presses S every 0.4 s; FireUntil
 * presses it every 0.3 s for at most 100 shots; EnemyAhead picks the nearest living enemy ahead in
 * the player's lane. Ammo texts read clip / reserve.
 */
using System.Linq;
using ExaGames.Common;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class RunTests : GameTest
{
    /// <summary>
    /// Looked up again on each access, so the property follows a player that a reload has replaced.
    /// </summary>
    static PlayerController Player => Object.FindObjectOfType<PlayerController>();

    static GameManager Manager => GameManager.instance;

    /// <summary>
    /// The character pref is set after Open, which clears the prefs. The 3 s wait covers the
    /// countdown, which the first test shows ends between 2 and 2.6 s.
    /// </summary>
    static void StartRun(string character = "The Ranger")
    {
        Open("Desert");
        PlayerPrefs.SetString("CurrentPlayer", character);
        Play("press CloseWindow", "press JustPlay", "wait 3");
    }

    static void Fire(int shots)
    {
        for (int shot = 0; shot < shots; shot++)
        {
            Play("key S", "wait 0.4");
        }
    }

    static void FireUntil(System.Func<bool> done)
    {
        // Stops after 100 shots, so a goal that never comes fails the assert instead of looping
        // forever.
        for (int shot = 0; shot < 100 && !done(); shot++)
        {
            Play("key S", "wait 0.3");
        }
        Assert.True(done());
    }

    static EnemyController EnemyAhead()
    {
        Vector3 at = Player.transform.position;
        // In the same lane means a z within 0.1 of the player's; ahead means a larger x. First
        // throws when no enemy matches, which fails the test.
        return Object.FindObjectsOfType<EnemyController>().Where(enemy => enemy.alive && System.Math.Abs(enemy.transform.position.z - at.z) < 0.1f && enemy.transform.position.x > at.x).OrderBy(enemy => enemy.transform.position.x).First();
    }

    [Fact]
    public void PlayCountsDownThenRunsWithTheCharactersWeaponAndMusic()
    {
        Open("Desert");
        // At 2 s the countdown screen is up, the music is silent and the player is still at x 0.
        // By 2.6 s the run has started, the music plays and the count reads 12 / 36.
        Play("press CloseWindow", "press JustPlay", "wait 2");
        AudioSource music = Find<AudioSource>("GameManager");

        Assert.NotNull(GameObject.Find("startCountdownScreen"));
        Assert.False(music.isPlaying);
        Assert.Equal(0, Player.transform.position.x);

        Play("wait 0.6");

        Assert.Null(GameObject.Find("startCountdownScreen"));
        Assert.True(music.isPlaying);
        Assert.Equal("12 / 36", TextOf("playerAmmo"));
        Assert.True(Player.transform.position.x > 0);
    }

    [Fact]
    public void TheRunnerChangesLanesBySwipesAndKeysWhileTheCameraAndSceneryFollow()
    {
        StartRun();
        Transform player = Player.transform;
        Transform camera = GameObject.Find("Main Camera").transform;
        // The camera's offset from the player, checked again after 6 s to show that it follows at
        // the same distance.
        float behind = camera.position.x - player.position.x;
        GameObject firstScene = GameObject.Find("BackgroundScene(Clone)");
        Assert.True(firstScene.transform.position.x > player.position.x);

        // Each swipe or arrow key moves the player 2.5 in z. The extra presses never take the
        // player past 2.5 or -2.5.
        Play("key UpArrow", "wait 0.5", "key UpArrow", "wait 0.5");
        Assert.Equal(2.5f, player.position.z, 2);
        Play("swipe down", "wait 0.5");
        Assert.Equal(0f, player.position.z, 2);
        Play("swipe down", "key DownArrow", "wait 0.5");
        Assert.Equal(-2.5f, player.position.z, 2);

        Play("wait 6");

        // After 6 s more the player is past x 60 and the first background piece is destroyed. It
        // is compared with ==, so a destroyed object counts as null. New ground and clouds lie
        // more than 20 ahead.
        Assert.True(player.position.x > 60);
        Assert.Equal(behind, camera.position.x - player.position.x, 1);
        Assert.True(firstScene == null);
        DestroyOffScreen[] scenery = Object.FindObjectsOfType<DestroyOffScreen>();
        Assert.Contains(scenery, item => item.name == "Ground(Clone)" && item.transform.position.x > player.position.x + 20);
        Assert.Contains(scenery, item => item.name == "Cloud(Clone)" && item.transform.position.x > player.position.x + 20);
    }

    [Fact]
    public void ShotsHitWhatIsInTheLaneAndRReloadsFromTheReserve()
    {
        StartRun();
        EnemyController[] enemies = Object.FindObjectsOfType<EnemyController>();
        int[] health = enemies.Select(enemy => enemy.health).ToArray();

        // A shot in the starting lane hits no one: every health is unchanged while the clip drops
        // to 11.
        Fire(1);
        Assert.Equal("11 / 36", TextOf("playerAmmo"));
        Assert.Equal(health, enemies.Select(enemy => enemy.health));

        // After one lane up, the Shooting button hits the nearest enemy ahead for 1 damage and
        // spends one more round.
        Play("key UpArrow", "wait 0.5");
        EnemyController target = EnemyAhead();
        int before = target.health;
        Play("press Shooting", "wait 0.4");
        Assert.Equal(before - 1, target.health);
        Assert.Equal("10 / 36", TextOf("playerAmmo"));

        // R refills the two spent rounds from the reserve: 10 / 36 becomes 12 / 34 within 1.1 s.
        Play("key R", "wait 1.1");
        Assert.Equal("12 / 34", TextOf("playerAmmo"));
    }

    [Fact]
    public void TheMercsShotgunLoadsShellByShellIgnoresStrayShellsAndLowAmmoBringsABox()
    {
        // The Merc starts at 4 / 12. Five presses on the four-shell clip lead to 0 / 12 with the
        // loading animator at 3, and then to 4 / 8: the reserve is charged only when the load
        // ends.
        StartRun("The Merc");
        Assert.Equal("4 / 12", TextOf("playerAmmo"));

        Fire(5);
        Play("wait 0.55");
        Assert.Equal("0 / 12", TextOf("playerAmmo"));
        Assert.Equal(3, Find<Animator>("mercMesh").GetInteger("ShotgunLoading_int"));
        Play("wait 0.3");
        Assert.Equal("4 / 8", TextOf("playerAmmo"));

        Fire(1);
        // Raising both reload-complete events directly, six times, outside any reload adds no
        // shells, so the count stays 3 / 8.
        for (int shell = 0; shell < 6; shell++)
        {
            Player.ShotgunReloadComplete();
            Player.LauncherReloadCompete();
        }
        Play("wait 0.1");
        Assert.Equal("3 / 8", TextOf("playerAmmo"));
        // More shots and reloads bring the count to 4 / 3. The ammo box indicator then switches
        // colour within 0.5 s, red being one of the two, and an AmmoBox object appears within 3 s.
        Fire(4);
        Play("wait 1.3");
        Fire(1);
        Play("key R", "wait 1.3");
        Assert.Equal("4 / 3", TextOf("playerAmmo"));
        Color first = Manager.ammoBox.color;
        Play("wait 0.5");
        Assert.Contains(Color.red, new[] { first, Manager.ammoBox.color });
        Assert.NotEqual(first, Manager.ammoBox.color);
        Play("wait 3");
        Assert.NotNull(GameObject.FindGameObjectWithTag("AmmoBox"));

        // Emptying the reserve to 3 / 0 and then placing an ammo pickup 3 ahead of the player
        // refills the reserve to 12 within 1 s.
        Manager.BaseHeal();
        Fire(5);
        Play("wait 1.3");
        Assert.Equal("3 / 0", TextOf("playerAmmo"));
        GameObject box = Find<EnemyGenerator>("EnemyGenerator").pickupAmmo;
        Object.Instantiate(box, Player.transform.position + new Vector3(3, 0, 0), Quaternion.identity);
        Play("wait 1");
        Assert.Equal("3 / 12", TextOf("playerAmmo"));
    }

    [Fact]
    public void TheKnifeIsSwappedInThrownIntoAnEnemyAndPickedUpAgain()
    {
        StartRun();
        // After one lane up, a left swipe swaps in the knife, shown as 2 / 2 with a trailing
        // space. A throw scores 10 and leaves a knife pickup, and 3 s later the count is back at 2
        // / 2.
        Play("key UpArrow", "swipe left", "wait 0.6");
        Assert.Equal("2 / 2 ", TextOf("playerAmmo"));

        Play("key S", "wait 0.3");
        Assert.Equal("1 / 2 ", TextOf("playerAmmo"));
        Play("wait 2");
        Assert.Equal("10", TextOf("scoreText"));
        Assert.NotNull(GameObject.FindGameObjectWithTag("KnifePickup"));

        Play("wait 3");
        Assert.Equal("2 / 2 ", TextOf("playerAmmo"));
        // A throw two lanes down leaves a knifeObject clone that is gone within 5 s. W then
        // switches back to the gun at 12 / 36.
        Play("key DownArrow", "key DownArrow", "key S", "wait 0.3");
        Assert.Contains("knifeObject (", Logged("show"));
        Play("wait 5");
        Assert.DoesNotContain("knifeObject", Logged("show"));
        Play("key W", "wait 0.6");
        Assert.Equal("12 / 36", TextOf("playerAmmo"));
    }

    [Fact]
    public void EnemiesWalkInWavesThatComeCloserAndKillsRaiseTheHighScore()
    {
        StartRun();
        EnemyGenerator generator = Find<EnemyGenerator>("EnemyGenerator");
        Play("key UpArrow", "wait 0.5");
        // The walker ahead moves toward smaller x while it takes three shots. The 10 points it
        // gives are saved as the high-score string at once.
        EnemyController walker = EnemyAhead();
        float x = walker.transform.position.x;
        Fire(3);
        Assert.True(walker.transform.position.x < x);
        Assert.Equal("10", TextOf("scoreText"));
        Assert.Equal("10", PlayerPrefs.GetString("HighScore"));

        // Three more seconds bring wave 2, which is logged with its level name, and spawn
        // distances of 13.5 and 21.25.
        Assert.Contains("wave_level=Wave_1", Logged("key DownArrow", "wait 3"));
        Assert.Equal(2, generator.wave);
        Assert.Equal(13.5f, generator.minDistance, 3);
        Assert.Equal(21.25f, generator.maxDistance, 3);
    }

    [Fact]
    public void AShotCivilianDiesAndOneReachingTheBaseIsSavedAndHealsIt()
    {
        StartRun();
        GameObject[] civilians = Find<EnemyGenerator>("EnemyGenerator").civies;
        // A civilian placed 20 ahead in the player's lane dies from one shot and plays its death
        // animation. It is destroyed within 2 s, which is why the check uses ==.
        CivilianRunAway shot = Object.Instantiate(civilians[0], Player.transform.position + new Vector3(20, 0, 0), Quaternion.identity).GetComponent<CivilianRunAway>();
        Play("wait 0.1");
        Fire(1);
        Assert.False(shot.alive);
        Assert.True(shot.GetComponentInChildren<Animator>().GetBool("Death_b"));
        Play("wait 2");
        Assert.True(shot == null);

        // Enemies are let past until the top base block goes. A civilian placed 17 behind the
        // player at z -2.5 then reaches the base, counts one save and restores that block.
        FireUntil(() => GameObject.Find("baseHealth[2]") == null);
        Object.Instantiate(civilians[1], Player.transform.position + new Vector3(-17, 0, -2.5f), Quaternion.identity);
        Play("wait 0.5");
        Assert.Equal("1", PlayerPrefs.GetString("CivSaves"));
        Assert.Equal("1", Manager.civilianSavesText.text);
        Assert.NotNull(GameObject.Find("baseHealth[2]"));
    }

    [Fact]
    public void EnemiesPastThePlayerCostBaseBlocksUntilTheBaseIsOverrun()
    {
        StartRun();
        // Base blocks go from the top down. 5.1 s after the last one goes, the game-over screen
        // reports the overrun, with the 20 points scored on the way as a new high score.
        FireUntil(() => GameObject.Find("baseHealth[2]") == null);
        Assert.NotNull(GameObject.Find("baseHealth[1]"));

        FireUntil(() => GameObject.Find("baseHealth[0]") == null);
        Play("wait 5.1");

        Assert.Equal("Your base was overrun", TextOf("gameOverMessage"));
        Assert.Equal("New High Score: 20", TextOf("levelScore"));
    }

    [Fact]
    public void DyingOffersOneContinueThatResumesTheRun()
    {
        StartRun();
        // One lane up with the knife swapped in, the player has died by 4.9 s and then stays at
        // the same x for another 4.5 s.
        Play("key UpArrow", "swipe left", "wait 4.9");
        Assert.Equal("You Died", Manager.gameOverMessage.text);
        float x = Player.transform.position.x;
        Play("wait 4.5");
        Assert.Equal(x, Player.transform.position.x);

        // SaveYourself moves the run on by more than 3 units within 1 s, and a knife throw then
        // leaves 1 of 2. The continue button is gone after 4 s. The next death ends the run with
        // Score 0 and 3 lives.
        Play("press SaveYourself", "wait 1");
        Assert.True(Player.transform.position.x > x + 3);
        Play("key S", "wait 0.3");
        Assert.Equal(1, Player.knifeAmmo);

        Play("wait 4");
        Assert.Null(GameObject.Find("SaveYourself"));
        Play("wait 9.5");
        Assert.Equal("You Died", TextOf("gameOverMessage"));
        Assert.Equal("Score: 0", TextOf("levelScore"));
        Assert.Equal(3, Object.FindObjectOfType<LivesManager>().Lives);
    }

    [Fact]
    public void AnUnusedContinueExpiresAfterFiveSecondsBeforeTheNewHighScore()
    {
        StartRun();
        Play("key UpArrow", "wait 0.5");
        Fire(3);
        // Polls in 0.03 s steps, at most 300, until the death, so the later waits count from it.
        // The continue is still offered at 4.9 s and gone by 5.1 s.
        for (int frame = 0; frame < 300 && Manager.gameOverMessage.text != "You Died"; frame++)
        {
            Play("wait 0.03");
        }
        Play("wait 4.9");
        Assert.NotNull(GameObject.Find("SaveYourself"));
        Play("wait 0.2");
        Assert.Null(GameObject.Find("SaveYourself"));

        Play("wait 4.5");
        Assert.Equal("New High Score: 10", TextOf("levelScore"));
    }

    [Fact]
    public void PauseFreezesTheClockAndAnimatorsUntilPressedAgain()
    {
        StartRun();
        // While paused for 1 s, the player does not move and every animator runs at speed 0. A
        // second press restores speed 1, and the player covers more than 7 units in the next
        // second.
        Play("press PauseGame");
        float x = Player.transform.position.x;
        Play("wait 1");

        Assert.Equal(x, Player.transform.position.x);
        Assert.Equal(0, Player.anim.speed);
        Assert.All(Object.FindObjectsOfType<EnemyController>(), enemy => Assert.Equal(0, enemy.anim.speed));

        Play("press PauseGame", "wait 1");
        Assert.True(Player.transform.position.x > x + 7);
        Assert.Equal(1, Player.anim.speed);
    }

    [Fact]
    public void RestartReloadsStraightIntoAGameOrBackToTheMenu()
    {
        StartRun();
        // RestartScene(true) reloads straight into the countdown without the main screen;
        // RestartScene(false) goes back to the menu.
        Play("press PauseGame", "press RestartScene(true)", "wait 0.1");
        Assert.NotNull(GameObject.Find("startCountdownScreen"));
        Assert.Null(GameObject.Find("mainScreen"));

        Play("wait 3", "press PauseGame", "press RestartScene(false)", "wait 0.1");
        Assert.NotNull(GameObject.Find("mainScreen"));
        Assert.Null(GameObject.Find("gameplayScreen"));
    }

    [Fact]
    public void LosingFocusPausesARunAndRegainingItAfterTheRewardTimeReloads()
    {
        StartRun();
        // Losing focus mid-run shows the pause screen. Regaining it stays in Desert while the
        // reward is not due. Once NEXT_OPEN is in the past, it loads Loading, which moves on to
        // Desert and leaves no CLOSE_GAME key.
        Play("focus off");
        Assert.NotNull(GameObject.Find("pausedScreen"));
        Play("focus on");
        Assert.Equal("Desert", SceneManager.GetActiveScene().name);

        PlayerPrefs.SetString(DailyRewardManager.NEXT_OPEN, System.DateTime.Now.AddMinutes(-1).ToString());
        Play("focus on");
        Assert.Equal("Loading", SceneManager.GetActiveScene().name);
        Play("wait 0.1");
        Assert.Equal("Desert", SceneManager.GetActiveScene().name);
        Assert.False(PlayerPrefs.HasKey(GameManager.CLOSE_GAME));
    }

    [Fact]
    public void ALauncherLoadsSixRoundsIntoAClipRefilledFromTheUnloadedReserve()
    {
        StartRun("The Grunt");
        // Two shots leave the Grunt's launcher at 4 / 18. A reload first returns the unfired
        // rounds to the reserve (4 + 18 = 22, shown as 0 / 22) and then takes six out (22 - 6 =
        // 16).
        Fire(2);
        Assert.Equal("4 / 18", TextOf("playerAmmo"));

        Play("key R", "wait 1.6");
        Assert.Equal("0 / 22", TextOf("playerAmmo"));
        Play("wait 0.3");
        Assert.Equal("6 / 16", TextOf("playerAmmo"));
    }

    [Fact]
    public void IncendiaryRoundsBurnFiveTimesAndStopWhenTheTargetDies()
    {
        Open("Desert");
        // Incendiary is chosen in the menu before the run. The hit takes 1 and the burn takes the
        // second point within 0.7 s, killing the target, whose health then stays at 0. A 10-health
        // target hit once burns five more times in 6 s, down to 4.
        Play("press CloseWindow", "press OpenAmmoInfo(Incendiary)", "press JustPlay", "wait 3", "key UpArrow", "wait 0.5");
        EnemyController dying = EnemyAhead();
        dying.health = 2;
        Fire(1);
        Assert.Equal(1, dying.health);
        Play("wait 0.7");
        Assert.False(dying.alive);

        EnemyController burning = EnemyAhead();
        burning.health = 10;
        Fire(1);
        Assert.Equal(9, burning.health);
        Play("key DownArrow", "key DownArrow", "wait 1.5");
        Assert.Equal(0, dying.health);
        Play("wait 4.5");
        Assert.Equal(4, burning.health);
    }

    [Fact]
    public void ExplosiveRoundsHitAgainLaterAndLaserVaporizesOnlyTheDead()
    {
        Open("Desert");
        Play("press CloseWindow", "press OpenAmmoInfo(Explosive)", "press JustPlay", "wait 3", "key UpArrow", "wait 0.5");
        // At 1 s after an explosive hit the target has 2 health; by 1.2 s the later blast has
        // taken 3 more, down to -1.
        EnemyController exploding = EnemyAhead();
        Fire(1);
        Play("wait 1");
        Assert.Equal(2, exploding.health);
        Play("wait 0.2");
        Assert.Equal(-1, exploding.health);

        // Laser is selected mid-run: one shot takes a 4-health target to 1 with its mesh still
        // shown, and the killing shot hides the mesh.
        Manager.OpenAmmoInfo("Laser");
        EnemyController target = EnemyAhead();
        SkinnedMeshRenderer mesh = target.GetComponentInChildren<SkinnedMeshRenderer>();
        target.health = 4;
        Fire(1);
        Assert.Equal(1, target.health);
        Assert.True(mesh.enabled);
        Fire(1);
        Assert.False(mesh.enabled);
    }

    [Fact]
    public void EachWaveShrinksTheSpawnGapsToTheirFloorsAndStretchesTheNextWave()
    {
        Open("Desert");
        EnemyGenerator generator = Find<EnemyGenerator>("EnemyGenerator");
        // With small gaps and a wave distance of 1, a second is enough to reach wave 7. The gaps
        // are then held at 4.95 and 9.35, the wave distance is 101 and maxIndex is 4. Moving the
        // generation point 300 ahead then spawns a Crawler.
        generator.minDistance = 5.5f;
        generator.maxDistance = 11;
        generator.waveIncreaseDistance = 1;
        Play("wait 1");

        Assert.Equal(4.95f, generator.minDistance, 3);
        Assert.Equal(9.35f, generator.maxDistance, 3);
        Assert.Equal(101, generator.waveIncreaseDistance);
        Assert.Equal(7, generator.wave);
        Assert.Equal(4, generator.maxIndex);
        generator.generationPoint.position += new Vector3(300, 0, 0);
        Play("wait 1");
        Assert.Contains(Object.FindObjectsOfType<EnemyController>(), enemy => enemy.name.StartsWith("Crawler"));
    }

    [Fact]
    public void BaseBlocksHealNeverPastTheTopAndOnlyKnownAmmoNamesSwitch()
    {
        Open("Desert");
        // BaseHeal at full health keeps healthIndex at 2. After one BaseHurt hides block 2, two
        // heals show it again but stop at 2.
        Manager.BaseHeal();
        Assert.Equal(2, Manager.healthIndex);
        Manager.BaseHurt();
        Assert.False(Manager.baseHealth[2].gameObject.activeSelf);
        Manager.BaseHeal();
        Manager.BaseHeal();
        Assert.Equal(2, Manager.healthIndex);
        Assert.True(Manager.baseHealth[2].gameObject.activeSelf);

        // An unknown ammo name leaves Laser and its info text unchanged; Close resets the
        // selection to Normal.
        Play("press OpenAmmoInfo(Laser)");
        string info = Manager.ammoInfoText.text;
        Manager.OpenAmmoInfo("Plasma");
        Assert.Equal(GameManager.AmmoType.Laser, Manager.currentAmmo);
        Assert.Equal(info, Manager.ammoInfoText.text);
        Play("press OpenAmmoInfo(Close)");
        Assert.Equal(GameManager.AmmoType.Normal, Manager.currentAmmo);
        Assert.Equal("Normal", Manager.selectedAmmo);
    }
}
