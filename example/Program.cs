// The start: does Unity's part as the host and no more. It opens the game in SceneMainMenu on a
// 640 x 960 screen (or the width and height given as arguments), then reads commands from standard
// input, one a line, until the input ends:
//   wait SECONDS | click NAME | press X Y SECONDS | pause | resume | decline | show | show NAME
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		if (args.Length >= 2) Start(int.Parse(args[0]), int.Parse(args[1]));
		else Start();
		for (string line; (line = Console.ReadLine()) != null;) Command(line);
	}

	/// <summary>A start of the game, as a new process makes it; PlayerPrefs in the given file, if any.</summary>
	public static void Start(int width = 640, int height = 960, string playerPrefsFile = null)
	{
		Engine.Restart();
		if (playerPrefsFile != null) PlayerPrefs.path = playerPrefsFile;
		Screen.width = width;
		Screen.height = height;
		Scenes.Register();
		Engine.Load("SceneMainMenu");
		Engine.Frame();
	}

	public static void Command(string line)
	{
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		var name = string.Join(" ", words.Skip(1));
		try
		{
			switch (words.FirstOrDefault())
			{
				case null: break;
				case "wait": Engine.Run(Number(words[1])); break;
				case "click":
					var button = Find(name);
					if (button != null && !UICamera.Click(button)) Console.WriteLine("click on " + name + " did not get through");
					Engine.Frame();
					break;
				case "press":
					Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0);
					Input.buttonHeld = true;
					Engine.Run(Number(words[3]));
					Input.buttonHeld = false;
					Engine.Frame();
					break;
				case "pause": Engine.Pause(true); break;
				case "resume": Engine.Pause(false); break;
				case "decline": SignIn.declineNext = true; break;
				case "show" when words.Length > 1: Show(name); break;
				case "show": Show(); break;
				default: Console.Error.WriteLine("unknown command: " + line); break;
			}
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
		{
			Console.Error.WriteLine("incomplete command: " + line);
		}
	}

	static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

	static GameObject Find(string name)
	{
		var found = GameObject.Find(name);
		if (found == null) Console.Error.WriteLine("no active object named " + name + " in " + Application.loadedLevelName);
		return found;
	}

	static void Show()
	{
		Console.WriteLine("scene " + Application.loadedLevelName);
		foreach (var g in Engine.Live())
		{
			var label = g.GetComponent<UILabel>();
			var mesh = g.GetComponent<TextMesh>();
			if (label != null) Console.WriteLine("  label " + g.name + ": " + label.text);
			if (mesh != null) Console.WriteLine("  text " + g.name + ": " + mesh.text);
		}
		Console.WriteLine("PlayerPrefs " + PlayerPrefs.path + ":");
		if (File.Exists(PlayerPrefs.path)) foreach (var line in File.ReadAllLines(PlayerPrefs.path)) Console.WriteLine("  " + line);
	}

	static void Show(string name)
	{
		var all = Engine.Objects.Where(g => g.name == name).ToList();
		if (all.Count == 0) Console.Error.WriteLine("no object named " + name + " in " + Application.loadedLevelName);
		foreach (var g in all)
		{
			Console.WriteLine(name + ": active " + g.activeInHierarchy + ", position " + g.transform.position + ", local scale " + g.transform.localScale);
			var camera = g.camera;
			if (camera != null) Console.WriteLine("  camera aspect " + camera.aspect + ", rect " + camera.rect + ", orthographic size " + camera.orthographicSize);
			var sprite = g.GetComponent<UISprite>();
			if (sprite != null) Console.WriteLine("  sprite color " + sprite.color);
			var collider = g.GetComponent<Collider>();
			if (collider != null) Console.WriteLine("  collider enabled " + collider.enabled);
		}
	}
}
