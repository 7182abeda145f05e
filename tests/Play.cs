// Plays the game as a player would: through example/'s scenes and typed commands.
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play
{
	protected Play()
	{
		Program.Start();
	}

	protected static void Do(params string[] commands)
	{
		foreach (var command in commands)
			Program.Command(command);
	}

	// What the commands print.
	protected static string Output(params string[] commands)
	{
		var output = new StringWriter();
		var console = System.Console.Out;
		System.Console.SetOut(output);
		Do(commands);
		System.Console.SetOut(console);
		return output.ToString();
	}

	protected static T Get<T>(string name)
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	// Opens a level from the menu and lets its scripts start.
	protected static void Open(string level)
	{
		Do("send GameController SetLevel" + level, "send Play Load", "wait 0.04");
	}

	// A scene object, active or not.
	protected static GameObject Scene(string name)
	{
		return Engine.scene.First(g => g.name == name);
	}

	// Builds a tower from the shop at the floor's (x, z) and closes the shop.
	protected static GameObject Build(string button, float x, float z)
	{
		Do("send Shop ShopClick", "wait 0.04", "send Shop " + button, "mouse " + (400 + 30 * x) + " " + (300 + 30 * z), "wait 0.04", "press Fire1", "send Shop ShopClick", "wait 0.04");
		return Engine.scene.Last(g => g.GetComponent<Price>() != null);
	}

	// A spider of the level's EnemySet standing still at the floor's (x, z), in the spawner's Spiders.
	protected static Enemy Spider(float x, float z, int set = 0)
	{
		var spider = ((GameObject)Object.Instantiate(Spawner.Enemies[set].EnemyType, new Vector3(x, 0.5f, z), Quaternion.identity)).GetComponent<Enemy>();
		spider.WavespawnSystem = Spawner;
		spider.speed = spider.curr_speed = 0;
		Spawner.Spiders.Add(spider.gameObject);
		return spider;
	}

	// A cannon tower's bullet, flying.
	protected static Lifespan Bullet(Vector3 position, Vector3 velocity)
	{
		var prefab = Scene("Tower_Builder").GetComponent<Tower_Builder>().Towers[0].GetComponent<Aim_and_Shoot>().bullet;
		var bullet = (GameObject)Object.Instantiate(prefab, position, Quaternion.identity);
		bullet.GetComponent<Rigidbody>().velocity = velocity;
		return bullet.GetComponent<Lifespan>();
	}

	protected static InfiniteSpawner Spawner { get { return Get<InfiniteSpawner>("Enemy_Spawner"); } }
	protected static TextEditor Hud { get { return Get<TextEditor>("GameMaster"); } }
	protected static string Shown(string text) { return Get<Text>(text).text; }
}
