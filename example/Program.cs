// The host's part of the Unity engine for this game: it builds the menu and the levels in code,
// runs the frames, and takes the player's input as typed commands, one a line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main()
	{
		Start();
		string line;
		while ((line = Console.ReadLine()) != null)
			Command(line);
	}

	// Registers the scenes by build index and opens the menu.
	public static void Start()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Engine.Reset();
		Engine.scenes[0] = Menu;
		Engine.scenes[1] = LevelOne;
		Engine.scenes[2] = LevelTwo;
		Engine.scenes[3] = LevelThree;
		Engine.Load(0);
	}

	public static void Command(string line)
	{
		var word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch (word[0])
			{
				case "wait":
					for (int i = (int)Math.Round(float.Parse(word[1]) * 50); i > 0; i--)
						Engine.Frame();
					break;
				case "press":
					Input.Press(word[1]);
					Engine.Frame();
					break;
				case "hold":
					Input.Hold(word[1]);
					break;
				case "release":
					Input.Release(word[1]);
					break;
				case "axis":
					Input.SetAxis(word[1], float.Parse(word[2]));
					break;
				case "mouse":
					Input.mousePosition = new Vector3(float.Parse(word[1]), float.Parse(word[2]), 0);
					break;
				case "send":
					Found(word[1]).SendMessage(word[2]);
					break;
				case "slide":
					Found(word[1]).GetComponent<Slider>().value = float.Parse(word[2]);
					break;
				case "show":
					foreach (var text in Engine.scene.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Text>()).Where(t => t != null))
						Console.WriteLine(text.name + ": " + text.text);
					foreach (var drawn in Engine.drawn)
						Console.WriteLine("GUI: " + drawn);
					break;
				case "inspect":
					foreach (var g in Engine.scene.Where(g => g.name.StartsWith(word[1])).ToList())
					{
						Console.WriteLine(g.name + (g.activeInHierarchy ? " (active)" : " (inactive)") + " at " + g.transform.position);
						foreach (var c in g.GetComponents<Component>().Skip(1))
							Console.WriteLine("  " + c.GetType().Name + ": " + string.Join(", ", c.GetType().GetFields().Where(f => !f.IsStatic).Select(f => f.Name + "=" + Describe(f.GetValue(c)))));
					}
					break;
				default:
					throw new ArgumentException("no such command");
			}
		}
		catch (Exception e) when (!(e is OutOfMemoryException))
		{
			Console.WriteLine("Cannot do \"" + line + "\": " + e.Message);
		}
	}

	static GameObject Found(string name)
	{
		return GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);
	}

	static string Describe(object value)
	{
		if (value is UnityEngine.Object o)
			return o ? o.name : "null";
		if (value is ICollection items)
			return "[" + items.Count + "]";
		return value?.ToString() ?? "null";
	}

	static GameObject Make(string name, Vector3 position, Transform parent = null, string tag = "Untagged")
	{
		var g = new GameObject(name) { tag = tag };
		g.transform.position = position;
		g.transform.parent = parent;
		return g;
	}

	static T Ui<T>(string name, Transform parent = null) where T : Component
	{
		return Make(name, Vector3.zero, parent).AddComponent<T>();
	}

	static void Menu()
	{
		var slider = Ui<Slider>("Difficulty");
		slider.value = 1;
		var play = Make("Play", Vector3.zero).AddComponent<LoadSelectedLevel>();
		play.levelFloat = 1;
		var settings = Make("GameController", Vector3.zero).AddComponent<Settings>();
		settings.Difficulty = 1;
		settings.DifficultySelector = slider;
		settings.Play = play;
	}

	// The route: from the spawn point through the checkpoints in order; the last is the goal.
	static readonly Vector3[] route =
	{
		new Vector3(-8, 0.5f, 8), new Vector3(0, 0.5f, 8), new Vector3(0, 0.5f, -8), new Vector3(8, 0.5f, -8), new Vector3(8, 0.5f, 9)
	};

	// The fixed-wave level: its InfiniteSpawner is disabled and only lends its Spiders and difficulty.
	static void LevelOne()
	{
		var spawner = Level();
		spawner.enabled = false;
		var waves = spawner.gameObject.AddComponent<Enemy_Spawner>();
		waves.Time_Between_Waves = 3;
		waves.Waves = new[] { 2, 3 }.Select(n => new Wave { EnemyTypes = new List<GameObject> { spawner.Enemies[0].EnemyType }, NumberPerType = new List<float> { n }, spawndelay = 0.5f }).ToArray();
		waves.spawnpoint = spawner.Spawnpoint;
		waves.finalenemycheck = true;
		waves.wavereward = 10;
		waves.wavemultiplier = 5;
	}

	// The endless level: shielded, Camo and egg-laying spiders join as the waves go on.
	static void LevelTwo()
	{
		var spawner = Level();
		var shielded = Spider("ShieldedSpider");
		shielded.Shielded = true;
		var shield = Make("Shield", Vector3.zero, null, "Shield");
		shield.AddComponent<SphereCollider>().radius = 1;
		shield.AddComponent<Rigidbody>();
		shield.AddComponent<Shield>().Shield_Power = 10;
		shielded.shield = Engine.Prefab(shield);
		var camo = Spider("CamoSpider");
		camo.Camo = true;
		var layer = Spider("EggLayer");
		layer.Spawner = true;
		layer.spawnrate = 2;
		var egg = Make("Egg", Vector3.zero);
		var eggSpawner = egg.AddComponent<Egg_Spawner>();
		eggSpawner.wave = new Wave { EnemyTypes = new List<GameObject> { spawner.Enemies[0].EnemyType }, NumberPerType = new List<float> { 2 }, spawndelay = 0.5f };
		eggSpawner.spawnpoint = egg.transform;
		egg.AddComponent<Rotate>().Randomize = true;
		layer.Spawn = Engine.Prefab(egg);
		spawner.Enemies = spawner.Enemies.Concat(new[] { shielded, camo, layer }.Select((e, i) => new EnemySet { name = e.name, EnemyType = e.gameObject, MinEnemies = 1, MinLevel = i + 2, LevelModifier = 1 })).ToArray();
	}

	// Level two with the test parts: the money is held, and Jump burns the crate away.
	static void LevelThree()
	{
		LevelTwo();
		Make("Bank", Vector3.zero).AddComponent<MoneyScript>().money = 10000;
		var crate = Make("Crate", new Vector3(9, 0.5f, 0));
		crate.AddComponent<Renderer>();
		var burn = crate.AddComponent<BurnAway>();
		burn.particle = Make("Sparks", crate.transform.position, crate.transform);
		burn.particle.AddComponent<ParticleSystem>().duration = 1;
		burn.particle.SetActive(false);
		burn.dissapation_Value = 0.01f;
	}

	// The map, the HUD, the camera, the spawner, the towers and the other parts of every level.
	static InfiniteSpawner Level()
	{
		var floor = Make("Floor", new Vector3(0, -0.5f, 0), null, "Floor").AddComponent<BoxCollider>();
		floor.size = new Vector3(20, 1, 20);
		var checkpoints = Make("Checkpoints", Vector3.zero).AddComponent<ArrayHolder>();
		checkpoints.checkpoints = route.Select((p, i) => Make("Checkpoint" + i, p, checkpoints.transform)).ToArray();
		var spawnpoint = Make("Spawnpoint", new Vector3(-8, 0.5f, -9));

		var gameMaster = Make("GameMaster", Vector3.zero).AddComponent<TextEditor>();
		gameMaster.HealthText = Ui<Text>("Health");
		gameMaster.MoneyText = Ui<Text>("Money");
		gameMaster.ScoreText = Ui<Text>("Score");
		gameMaster.moneyValue = 500;
		gameMaster.timer = 3;
		Ui<Text>("TimerText");
		Ui<Text>("WaveText");

		var camera = Make("Main Camera", new Vector3(0, 17.32f, 0), null, "MainCamera");
		camera.transform.rotation = Quaternion.Euler(90, 0, 0);
		camera.AddComponent<Camera>().fieldOfView = 60;
		var orbit = camera.AddComponent<Camera_Controller>();
		orbit.camera_speed = 1;
		orbit.zoomspeed = 1;
		orbit.room = Make("Room", Vector3.zero).transform;
		camera.AddComponent<Pencil_Mouse>().pencil = new Texture2D(16, 16) { name = "Pencil" };
		var fastForward = Make("FastForward", Vector3.zero).AddComponent<FastForward>();
		fastForward.PlayButton = Button("PlayButton", "Play", fastForward.transform);
		fastForward.FastForwardButton = Button("FastForwardButton", ">>", fastForward.transform);
		Make("Windmill", new Vector3(-9, 0.5f, 9)).AddComponent<Rotate>().rotation = new Vector3(0, 2, 0);

		var spawner = Make("Enemy_Spawner", Vector3.zero).AddComponent<InfiniteSpawner>();
		spawner.Enemies = new[] { new EnemySet { name = "Spiders", EnemyType = Spider("Spider").gameObject, MinEnemies = 3, MinLevel = 0, LevelModifier = 1 } };
		spawner.Spawnpoint = spawnpoint.transform;
		spawner.DifficultyModifier = 1;
		spawner.Waves = new List<Wave>();
		spawner.Spiders = new List<GameObject>();
		spawner.maxSpawnDelay = 1;
		spawner.timeBetweenWaves = 5;
		spawner.WaveGift = 100;

		Towers(camera);
		return spawner;
	}

	// The shop, the tower placer, the four towers, the upgrade panel and a mine on the route.
	static void Towers(GameObject camera)
	{
		var shop = Make("Shop", Vector3.zero).AddComponent<Shop>();
		shop.ShopButton = Button("ShopButton", "Shop", shop.transform);
		shop.TowerOneButton = Button("TowerOneButton", "Cannon $200", shop.transform);
		shop.TowerTwoButton = Button("TowerTwoButton", "Stasis $300", shop.transform);
		shop.TowerThreeButton = Button("TowerThreeButton", "Sniper $400", shop.transform);
		shop.TowerFourButton = Button("TowerFourButton", "Slow $250", shop.transform);

		var placer = Make("Tower_Builder", Vector3.zero);
		placer.AddComponent<MeshFilter>();
		var builder = placer.AddComponent<Tower_Builder>();
		builder.Towers = new[] { Cannon(1, false), Cannon(1, true), Sniper(1), Slow(1, "Slow", Slow(2, "Range", null)) };
		builder.Placement_Shader = new Material();
		builder.Tgreen = new Color(0, 1, 0, 0.5f);
		builder.Tred = new Color(1, 0, 0, 0.5f);
		var areas = placer.AddComponent<Resize_Cylinder>();
		areas.tower_builder = builder;
		areas.areas = builder.Towers.Select(t => Make(t.name + "Range", Vector3.zero, placer.transform)).ToArray();
		var quickShop = camera.AddComponent<QuickShop>();
		quickShop.TowerPlacer = placer;

		var controls = Make("Sell", Vector3.zero).AddComponent<TowerControls>();
		controls.Money = GameObject.Find("GameMaster");
		controls.Sell_Multiplier = 2;
		controls.TowerUpgrades = Make("TowerUpgrades", Vector3.zero, controls.transform);
		controls.DamagePrice = Ui<Text>("DamagePrice", controls.TowerUpgrades.transform);
		controls.DamageLevel = Ui<Text>("DamageLevel", controls.TowerUpgrades.transform);
		controls.EffectUpgrade = Make("EffectUpgrade", Vector3.zero, controls.TowerUpgrades.transform);
		controls.EffectText = Ui<Text>("EffectText", controls.EffectUpgrade.transform);
		controls.EffectLevel = Ui<Text>("EffectLevel", controls.EffectUpgrade.transform);
		controls.EffectPrice = Ui<Text>("EffectPrice", controls.EffectUpgrade.transform);

		var mine = Make("Mine", new Vector3(0, 0.5f, 4));
		mine.AddComponent<BoxCollider>().isTrigger = true;
		var field = Field("MineField", mine.transform, 2, "", 0.1f);
		field.lifetime = 1;
		mine.AddComponent<Explode>().field = field.gameObject;
		field.gameObject.SetActive(false);
	}

	static GameObject Button(string name, string text, Transform parent)
	{
		var button = Ui<Text>(name, parent);
		button.text = text;
		return button.gameObject;
	}

	// An AOE field: a trigger sphere that damages and slows what is inside it.
	static Lifespan Field(string name, Transform parent, float radius, string effects, float damage)
	{
		var g = Make(name, parent ? parent.position : Vector3.zero, parent);
		var sphere = g.AddComponent<SphereCollider>();
		sphere.isTrigger = true;
		sphere.radius = radius;
		var field = g.AddComponent<Lifespan>();
		field.AOE = true;
		field.Effects = effects;
		field.effect_strength = 1.02f;
		field.dmg = damage;
		return field;
	}

	// A tower prefab of the given strength; its MaxTower, if any, is the stronger one.
	static DamageAdjuster Tower(string name, float cost, string upgrade, int strength, GameObject maxTower)
	{
		var g = Make(strength > 1 ? name + " II" : name, Vector3.zero);
		var box = g.AddComponent<BoxCollider>();
		box.center = new Vector3(0, 1, 0);
		box.size = new Vector3(1, 2, 1);
		g.AddComponent<MeshFilter>().mesh = new Mesh { name = name };
		var price = g.AddComponent<Price>();
		price.cost = cost * strength;
		price.maxlevel = maxTower ? 3 : 100;
		price.MaxTower = maxTower;
		price.TowerMultiplier = strength;
		g.AddComponent<Select_Tower>();
		var adjuster = g.AddComponent<DamageAdjuster>();
		adjuster.Objects_to_Adjust = new[] { g };
		adjuster.DamageEffectiveness = 1;
		adjuster.Special_Upgrade_Name = upgrade;
		adjuster.EffectBoost = 0.1f;
		return adjuster;
	}

	// The cannon tower, or with stasis the tower that drops slowing fields.
	static GameObject Cannon(int strength, bool stasis)
	{
		var tower = Tower(stasis ? "StasisTower" : "CannonTower", stasis ? 300 : 200, stasis ? "none" : "Fire Rate", strength, strength > 1 ? null : Cannon(2, stasis));
		var cannon = Make("Cannon", new Vector3(0, 2.5f, 0), Make("Base", new Vector3(0, 2, 0), tower.transform).transform);
		var shoot = tower.gameObject.AddComponent<Aim_and_Shoot>();
		shoot.Cannons = new[] { cannon };
		shoot.Projectiles = new List<GameObject>();
		shoot.fire_delay = stasis ? 2 : 0.5f;
		shoot.shotspeed = stasis ? 0 : 10;
		shoot.ammobase = 3;
		shoot.Statis_tower = stasis;
		shoot.Damage = (stasis ? 0.02f : 4) * strength;
		shoot.range = 6;
		var bullet = stasis ? Field("StasisField", null, 2, "GigaSlow", 0) : Field("Bullet", null, 0.2f, "", 0);
		bullet.AOE = bullet.GetComponent<SphereCollider>().isTrigger = stasis;
		bullet.lifetime = stasis ? 3 : 1;
		bullet.gameObject.AddComponent<Rigidbody>();
		shoot.bullet = Engine.Prefab(bullet.gameObject);
		return Engine.Prefab(tower.gameObject);
	}

	static GameObject Sniper(int strength)
	{
		var tower = Tower("SniperTower", 400, "Damage", strength, strength > 1 ? null : Sniper(2));
		var sniper = tower.gameObject.AddComponent<Sniper_Tower>();
		sniper.cannon = Make("Barrel", new Vector3(0, 2.5f, 0), tower.transform).transform;
		sniper.scroll_speed = 1;
		sniper.Damage = 0.1f * strength;
		sniper.Range = 20;
		tower.gameObject.AddComponent<LineRenderer>();
		return Engine.Prefab(tower.gameObject);
	}

	static GameObject Slow(int strength, string upgrade, GameObject maxTower)
	{
		var tower = Tower("SlowTower", 250, upgrade, strength, maxTower);
		var field = Field("SlowField", tower.transform, 2 + strength, "Slow", 0);
		field.Perma = true;
		tower.Objects_to_Adjust = new[] { field.gameObject };
		return Engine.Prefab(tower.gameObject);
	}

	// A spider prefab; missing art is a blank placeholder.
	static Enemy Spider(string name)
	{
		var g = Make(name, Vector3.zero, null, "Enemy");
		g.AddComponent<SphereCollider>();
		g.AddComponent<Rigidbody>();
		g.AddComponent<AudioSource>().clip = new AudioClip { name = "Squash", length = 0.5f };
		var death = Make(name + "Death", Vector3.zero).AddComponent<Lifespan>();
		death.lifetime = 1;
		death.destroy = true;
		var enemy = g.AddComponent<Enemy>();
		enemy.hp = 10;
		enemy.speed = enemy.curr_speed = 4;
		enemy.speed_regen_rate = 0.05f;
		enemy.damage = 10;
		enemy.distance_to_continue = 0.3f;
		enemy.prize = 10;
		enemy.points = 10;
		enemy.active = true;
		enemy.DeathEffect = Engine.Prefab(death.gameObject);
		Engine.Prefab(g);
		return enemy;
	}
}
