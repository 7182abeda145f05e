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

	// Opens a level from the menu; its scripts start in the next frame.
	protected static void Open(string level)
	{
		Do("send GameController SetLevel" + level, "send Play Load", "wait 0.02");
	}

	protected static InfiniteSpawner Spawner { get { return Get<InfiniteSpawner>("Enemy_Spawner"); } }
	protected static TextEditor Hud { get { return Get<TextEditor>("GameMaster"); } }
	protected static string Shown(string text) { return Get<Text>(text).text; }
}
