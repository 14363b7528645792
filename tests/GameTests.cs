/*
 * Rebuilds the Game scene before each test and steps the stub player loop in 0.02 s frames, then
 * checks movement, combat, spawning, loot, level-ups and upgrades through component fields. The
 * constructor resets the time scale, the pause flag and the input, because they live in static
 * fields that survive scene loads. Parallel runs are turned off since all tests share that static
 * state.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    PlayerStat stat;
    SpawnEnnemyManager spawner;

    public GameTests()
    {
        Time.timeScale = 1;
        XpBar.GameIsPaused = false;
        Input.axes.Clear();
        Input.down.Clear();
        Input.up.Clear();
        Scenes.Register();
        SceneManager.LoadScene("Game");
        stat = Get<PlayerStat>("Player");
        spawner = Get<SpawnEnnemyManager>("SpawnEnnemyManager");
    }

    static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    static void Play(int frames)
    {
        for (int i = 0; i < frames; i++)
            PlayerLoop.Frame(0.02f);
    }

    /// <summary>
    /// kind counts from 1; the clone is active and named like "Ennemy3(Clone)", the form that Count
    /// matches.
    /// </summary>
    Ennemy1Stat Spawn(int kind, float x, float y) =>
        Object.Instantiate(spawner.ennemy[kind - 1], new Vector3(x, y, 0), Quaternion.identity).GetComponent<Ennemy1Stat>();

    static int Count(string tag, string name) => GameObject.FindGameObjectsWithTag(tag).Count(g => g.name == name);

    [Fact]
    public void MenuButtonsLoadScenesAndQuit()
    {
        SceneManager.LoadScene("Menu");
        var menu = Get<MenuManager>("Menu");
        bool quit = false;
        Application.quitting += () => quit = true;
        menu.UpgradeButton();
        Assert.Equal("Upgrade", SceneManager.GetActiveScene().name);
        menu.PlayButton();
        Assert.NotNull(GameObject.Find("Player"));
        menu.ExitButton();
        Assert.True(quit);
    }

    [Fact]
    public void RunSetsVelocityRunningAndFlips()
    {
        var animator = Get<Animator>("Player");
        Input.axes["Horizontal"] = 1;
        Play(2);
        // An axis of 1 times speed 5 gives a velocity and Running value of 5, and facing right
        // sets scale x to -1.
        Assert.Equal((5f, 5f, -1f), (Get<Rigidbody2D>("Player").velocity.x, animator.GetFloat("Running"), stat.transform.localScale.x));
        Input.axes["Horizontal"] = -1;
        Play(2);
        Assert.Equal(1, stat.transform.localScale.x);
    }

    [Fact]
    public void JumpFromGroundHalvedOnReleaseNoneOffTheGround()
    {
        var animator = Get<Animator>("Player");
        var body = Get<Rigidbody2D>("Player");
        Input.down.Add("Jump");
        Play(2);
        Assert.Equal((10f, 10f, true), (body.velocity.y, animator.GetFloat("Jump"), animator.GetBool("Grounded")));
        Input.up.Add("Jump");
        Play(1);
        // Releasing Jump halves the upward velocity from 10 to 5; nothing else in the stubs
        // changes it.
        Assert.Equal(5, body.velocity.y);
        // With the ground moved to y -5, the check box is over nothing, so a new press is not a
        // jump.
        GameObject.Find("Ground").transform.position = new Vector3(0, -5, 0);
        Input.down.Add("Jump");
        Play(1);
        Assert.Equal((5f, false), (body.velocity.y, animator.GetBool("Grounded")));
    }

    [Fact]
    public void GroundCheckGizmoDrawnOnceStarted()
    {
        Play(1);
        // The single cube is blue, sits at the ground check at y -0.5 and has the 0.5 by 0.2
        // hitbox size.
        Assert.Equal((Color.blue, new Vector3(0, -0.5f, 0), new Vector3(0.5f, 0.2f, 0)), Gizmos.wireCubes.Single());
    }

    [Fact]
    public void CameraFollowsPlayer()
    {
        stat.transform.position = new Vector3(3, 4, 0);
        Play(1);
        Assert.Equal(new Vector3(3, 4, -10), GameObject.Find("Main Camera").transform.position);
    }

    [Fact]
    public void TouchingEnemyDrainsLifeToMenu()
    {
        var bar = Get<HealthBar>("HealthBar").slider;
        Play(1);
        Spawn(4, 0, 0).atk = 50;
        Play(2);
        // One 50-point hit within two frames takes life from 200 to 150, and the slider follows
        // it.
        Assert.Equal((150f, 150f, 200f), (stat.lifePlayer, bar.value, bar.maxValue));
        Play(3);
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void BasicAttackTimedAndHurtsEnteringEnemy()
    {
        var animator = Get<Animator>("BasicAttack");
        while (!animator.GetBool("BasicAttack"))
            Play(1);
        Play(1);
        int frames = 1;
        for (; !animator.GetBool("BasicAttack"); frames++)
            Play(1);
        // An atkSpeed of 0.5 s over 0.02 s frames is 25 frames between attacks, with one more
        // frame allowed.
        Assert.InRange(frames, 25, 26);
        stat.atkSpell = 1.5f;
        var ennemy = Spawn(3, 0, 0);
        Play(1);
        // Ennemy3 starts with life 5 and loses 1.5 on entering the attack box.
        Assert.Equal(3.5f, ennemy.life);
    }

    [Fact]
    public void EnnemySetsSpawnIntervalIgnoresPlayerAndDropsXp()
    {
        var ennemy = Spawn(3, 6, 0);
        ennemy.spawnSpeed = 2;
        Play(1);
        // The spawned enemy's spawnSpeed of 2 becomes the spawner's interval.
        Assert.Equal(2, spawner.ennemyTimeSpawn);
        Assert.True(Physics2D.GetIgnoreCollision(Get<Collider2D>("Player"), ennemy.GetComponent<Collider2D>()));
        ennemy.life = 0;
        Play(1);
        Assert.False(ennemy.gameObject);
        // The xp dropped on death lies at the enemy's x, which is 6.
        Assert.Contains(GameObject.FindGameObjectsWithTag("xp"), xp => xp.transform.position.x == 6);
    }

    [Fact]
    public void TimerAndWavesByTime()
    {
        Play(1);
        Assert.Equal(1, Count("ennemy", "Ennemy1(Clone)"));
        Play(25);
        Assert.Equal("01", spawner.textTime.text);
        foreach (var (time, kind) in new[] { (45, 2), (75, 3), (105, 4) })
        {
            spawner.time = time;
            Play(150);
            // Setting time skips straight to a later wave; 150 frames are 3 s, which give two or
            // three spawns of that kind.
            Assert.InRange(Count("ennemy", $"Ennemy{kind}(Clone)"), 2, 3);
        }
    }

    [Fact]
    public void SpawnPointInObstacleDisabledUnusedAndBack()
    {
        Play(2);
        // Only the point at y -1.2 overlaps the ground, and it is retagged DisableSpawnPoint.
        Assert.Equal(1, Count("DisableSpawnPoint", "SpawnPoint"));
        spawner.time = 45;
        Play(300);
        Assert.DoesNotContain(GameObject.FindGameObjectsWithTag("ennemy"), e => e.name == "Ennemy2(Clone)" && e.transform.position.y < 0);
        GameObject.Find("Ground").transform.position = new Vector3(0, -5, 0);
        Play(1);
        Assert.Equal(3, Count("SpawnPoint", "SpawnPoint"));
    }

    [Fact]
    public void LootRangeFollowsAndPicksUpXp()
    {
        var loot = GameObject.Find("LootRange").transform;
        stat.transform.position = new Vector3(20, 5, 0);
        Play(1);
        // LootRange moves to the player and takes lootRange 2 as its scale.
        Assert.Equal((new Vector3(20, 5, 0), new Vector3(2, 2, 0)), (loot.position, loot.localScale));
        // A clone of the inactive xp template is active and is placed inside the loot box.
        var xp = Object.Instantiate(spawner.ennemy[0].GetComponent<Ennemy1Stat>().xp, loot.position, Quaternion.identity);
        Play(2);
        Assert.Equal(1, stat.xp);
        Assert.False(xp);
    }

    [Fact]
    public void LevelUpWhenXpPassesMaxPausesWithThreeDifferentOffers()
    {
        var xpBar = Get<XpBar>("XpBar");
        stat.xp = 5;
        Play(1);
        // Xp 5 yields level 1 with xp reset and a bar maximum of 3, and the game pauses with
        // timeScale set to 0.
        Assert.Equal((1, 0, 3f, 0f, true), (stat.level, stat.xp, xpBar.slider.maxValue, Time.timeScale, xpBar.pauseMenuUI.activeSelf));
        Assert.Equal(3, xpBar.upgradeSelect.Distinct().Count(offer => offer.localScale.x == 1));
    }

    [Fact]
    public void UpgradesApplyAndResume()
    {
        stat.xp = 2;
        Play(1);
        var upgrades = Get<UpgradeManager>("UpgradeManager");
        upgrades.IncreaseLootRange();
        // Loot range goes from 2 to 3 and the game resumes.
        Assert.Equal((3f, 1f, false), (stat.lootRange, Time.timeScale, XpBar.GameIsPaused));
        Assert.All(Get<XpBar>("XpBar").upgradeSelect, offer => Assert.Equal(0, offer.localScale.x));
        upgrades.IncreaseGlobalDamage();
        Assert.Equal(1.1f, stat.atkSpell);
        upgrades.UnlockOrbital();
        Assert.Equal((true, true), (upgrades.spell[0].activeSelf, upgrades.increaseRadiusOrbital.activeSelf));
        Assert.Null(GameObject.Find("UnlockOrbital"));
        upgrades.IncreaseRadiusOrbital();
        // The radius upgrade takes the orbit scale from 1 to 2.
        Assert.Equal(2, upgrades.orbitManager.transform.localScale.x);
    }

    [Fact]
    public void OrbitalTurnsWithPlayerAndHurtsEnemies()
    {
        var orbit = Get<UpgradeManager>("UpgradeManager").spell[0];
        orbit.SetActive(true);
        stat.transform.position = new Vector3(2, 3, 0);
        var ennemy = Spawn(4, 2, 3);
        Play(2);
        Assert.Equal(new Vector3(2, 3, 0), orbit.transform.position);
        // At 90 degrees per second, two 0.02 s frames turn the orbit 3.6 degrees.
        Assert.Equal(3.6f, orbit.transform.eulerAngles.z, 3);
        Assert.Equal(6, ennemy.life);
    }
}
