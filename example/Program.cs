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
		Engine.scenes[1] = Level;
		Engine.scenes[2] = Level;
		Engine.scenes[3] = Level;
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

	static T Ui<T>(string name) where T : Component
	{
		return Make(name, Vector3.zero).AddComponent<T>();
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

	static void Level()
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

		var spawner = Make("Enemy_Spawner", Vector3.zero).AddComponent<InfiniteSpawner>();
		spawner.Enemies = new[] { new EnemySet { name = "Spiders", EnemyType = Spider("Spider").gameObject, MinEnemies = 3, MinLevel = 0, LevelModifier = 1 } };
		spawner.Spawnpoint = spawnpoint.transform;
		spawner.DifficultyModifier = 1;
		spawner.Waves = new List<Wave>();
		spawner.Spiders = new List<GameObject>();
		spawner.currentwave = 1;
		spawner.maxSpawnDelay = 1;
		spawner.timeBetweenWaves = 5;
		spawner.WaveGift = 100;
		spawner.WaveActive = true;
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
		enemy.speed = enemy.curr_speed = 5;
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
