/*
 * Registers a builder for each scene name with the stub SceneManager, which runs that builder on
 * LoadScene. Menu gets one object holding a MenuManager. Game creates the player, ground, camera,
 * loot range, spawner, spawn points, bars, orbit spell and upgrade manager, then links their
 * components by assignment. Make creates a named, tagged object at a position and adds a box
 * Collider2D only when width is positive, so a height alone adds none. Serialize reaches
 * non-public instance fields by reflection; for a public or unknown field name, GetField returns
 * null and SetValue then throws. Objects that are only copied from later are left inactive, so
 * Find, tag searches and the frame loop skip them.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The editor's part: the scenes as their files would hold them, every field the Inspector sets.
public static class Scenes
{
    public static void Register()
    {
        SceneManager.scenes["Menu"] = () => new GameObject("Menu").AddComponent<MenuManager>();
        SceneManager.scenes["Game"] = Game;
    }

    static GameObject Make(string name, string tag = "Untagged", float x = 0, float y = 0, float width = 0, float height = 0)
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.position = new Vector3(x, y, 0);
        if (width > 0)
            g.AddComponent<Collider2D>().size = new Vector2(width, height);
        return g;
    }

    static void Serialize(object script, string field, object value) =>
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);

    static void Game()
    {
        var player = Make("Player", "Player", 0, 0, 1, 1);
        var stat = player.AddComponent<PlayerStat>();
        stat.speed = 5;
        stat.jumpPower = 10;
        stat.maxLifePlayer = 200;
        stat.atkPlayer = 1;
        stat.atkSpell = 1;
        stat.atkSpeed = 0.5f;
        stat.lootRange = 2;
        stat.animatorBasicAttack = Make("BasicAttack", "BasicAttack", 0, 0, 3, 1).AddComponent<Animator>();
        var movement = player.AddComponent<PlayerMovement>();
        movement.playerStat = stat;
        movement.animator = player.AddComponent<Animator>();
        movement.groundCheckHitBox = new Vector2(0.5f, 0.2f);
        Serialize(movement, "rb", player.AddComponent<Rigidbody2D>());
        // The check box spans y -0.6 to -0.4 and the ground's top is at -0.5, so it overlaps the
        // ground while the player stands at y 0.
        Serialize(movement, "groundCheck", Make("GroundCheck", y: -0.5f).transform);
        // Mask 256 selects only layer 8, the layer the Ground is given next.
        Serialize(movement, "groundLayer", (LayerMask)(1 << 8));
        Make("Ground", "Obstacle", 0, -1, 20, 1).layer = 8;

        var camera = Make("Main Camera").AddComponent<CameraManager>();
        camera.player = player;
        camera.offset = -10;
        // Its 1 by 1 box is multiplied by the transform's scale when overlaps are tested.
        var loot = Make("LootRange", width: 1, height: 1).AddComponent<LootRange>();
        loot.player = player;
        loot.playerStat = stat;

        var spawner = Make("SpawnEnnemyManager").AddComponent<SpawnEnnemyManager>();
        spawner.textTime = spawner.gameObject.AddComponent<Text>();
        spawner.ennemyTimeSpawn = 1;
        spawner.ennemy = new GameObject[4];
        var xp = Make("Xp", "xp", 0, 0, 0.5f, 0.5f);
        xp.SetActive(false);
        for (int i = 0; i < 4; i++)
        {
            spawner.ennemy[i] = Make("Ennemy" + (i + 1), "ennemy", 0, 0, 1, 1);
            spawner.ennemy[i].SetActive(false);
            var ennemy = spawner.ennemy[i].AddComponent<Ennemy1Stat>();
            // Life runs 1, 3, 5, 7 and attack 0, 0.002, 0.004, 0.006 for Ennemy1 to Ennemy4.
            ennemy.life = 1 + 2 * i;
            ennemy.atk = 0.002f * i;
            ennemy.spawnSpeed = 1;
            ennemy.xp = xp;
        }
        // The third point, at y -1.2, lies inside the ground's box, which runs from y -1.5 to
        // -0.5.
        foreach (var (x, y) in new[] { (0f, 0f), (6f, 0f), (0f, -1.2f) })
            Make("SpawnPoint", "SpawnPoint", x, y, 1, 1).AddComponent<SpawnPointManager>();

        var health = Make("HealthBar").AddComponent<HealthBar>();
        health.slider = health.gameObject.AddComponent<Slider>();
        health.playerStat = stat;
        var pause = Make("PauseMenu");
        pause.SetActive(false);
        var xpBar = Make("XpBar").AddComponent<XpBar>();
        xpBar.slider = xpBar.gameObject.AddComponent<Slider>();
        xpBar.slider.maxValue = 2;
        xpBar.playerStat = stat;
        xpBar.pauseMenuUI = pause;
        xpBar.upgradeSelect = new RectTransform[3];

        var orbit = Make("Orbit", width: 3, height: 3);
        var orbitManager = orbit.AddComponent<OrbitManager>();
        orbitManager.speed = 90;
        orbitManager.atk = 1;
        var pivot = orbit.AddComponent<OrbitPivotManager>();
        pivot.player = player;
        pivot.orbitManager = orbitManager;
        orbit.SetActive(false);

        var upgrades = Make("UpgradeManager").AddComponent<UpgradeManager>();
        xpBar.upgradeManager = upgrades;
        upgrades.playerStat = stat;
        upgrades.xpBar = xpBar;
        upgrades.spell = new[] { orbit };
        upgrades.orbitManager = orbitManager;
        upgrades.spawnPoint = new RectTransform[3];
        for (int i = 0; i < 3; i++)
        {
            upgrades.spawnPoint[i] = Make("Slot" + (i + 1)).AddComponent<RectTransform>();
            // The slots sit at x -3, 0 and 3.
            upgrades.spawnPoint[i].position = new Vector3(3 * i - 3, 0, 0);
        }
        foreach (var name in new[] { "IncreaseLootRange", "UnlockOrbital", "IncreaseGlobalDamage", "IncreaseRadiusOrbital" })
            Make(name, "upgrade").AddComponent<RectTransform>().localScale = new Vector3(0, 0, 0);
        // These Find calls must run before SetActive(false), because Find skips inactive objects.
        upgrades.unlockOrbital = GameObject.Find("UnlockOrbital");
        upgrades.increaseRadiusOrbital = GameObject.Find("IncreaseRadiusOrbital");
        upgrades.increaseRadiusOrbital.SetActive(false);
    }
}
