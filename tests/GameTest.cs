using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as the start does, on a PlayerPrefs file of its own, gives it the user's
/// commands, and leaves the engine stand-in, its statics and the console as it found them.
/// </summary>
public abstract class GameTest : IDisposable
{
	readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
	readonly TextWriter console = Console.Out;
	readonly StringWriter output = new StringWriter();

	protected GameTest()
	{
		Console.SetOut(output);
		Start();
	}

	public void Dispose()
	{
		Engine.Restart();
		Console.SetOut(console);
		File.Delete(prefs);
	}

	protected void Start(int width = 640, int height = 960) => Program.Start(width, height, prefs);

	protected static void Do(params string[] commands)
	{
		foreach (var command in commands) Program.Command(command);
	}

	protected string TakeOutput()
	{
		var text = output.ToString();
		output.GetStringBuilder().Clear();
		return text;
	}

	protected static string Label(string name) => GameObject.Find(name).GetComponent<UILabel>().text;

	protected static GameSceneController Scene => Util.GetGameSceneController();

	protected static List<GameObject> Children(string parent)
	{
		var t = GameObject.Find(parent).transform;
		return Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i).gameObject).ToList();
	}

	protected static List<GameObject> Dropped(string suffix) => Children("Coins").Where(g => g.name.EndsWith(suffix)).ToList();

	/// <summary>Enters SceneLawa; level 19 keeps the refill (58 seconds) out of the way of a test's counts.</summary>
	protected static void EnterLawa(int level = 1)
	{
		PlayerPrefs.SetInt("Level", level);
		Do("click Play", "click Lawa", "wait 0.5");
	}

	/// <summary>Long presses on the middle of the drop area, resting through each cool-down.</summary>
	protected static void DropCoins(int count)
	{
		for (int i = 0; i < count; i++)
		{
			Do("press 320 600 0.6");
			if (i % 4 == 3) Do("wait 4.5");
		}
	}

	/// <summary>Runs frames until the condition holds, for at most the given seconds.</summary>
	protected static void RunUntil(Func<bool> condition, float seconds)
	{
		for (int i = 0; i < seconds / Time.deltaTime && !condition(); i++) Engine.Frame();
	}
}
