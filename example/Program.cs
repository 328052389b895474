// The start: does Unity's part and no more. It starts the local server, builds the scene, runs frames and feeds
// the player's input, one command a line from a file or standard input:
//   tap PATH | swipe X Y up|down|left|right | drag PATH DX DY | key Escape | background | foreground | wait SECONDS
//   | show [PATH] | quit
using System;
using System.IO;
using System.Text;
using UnityEngine;
using UnityHost;

public static class Program
{
	public static int Main(string[] args)
	{
		string data = Environment.GetEnvironmentVariable("STUB_DATA_DIR") ?? Path.Combine(Path.GetTempPath(), "match3-data");
		StubServer.LocalServer server = Start(data);
		TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
		string line;
		while ((line = input.ReadLine()) != null && Run(line, Console.Out))
		{
		}
		server.Stop();
		return 0;
	}

	// A fresh world on the data folder, the local server, the scene and its first frames.
	public static StubServer.LocalServer Start(string dataFolder)
	{
		Directory.CreateDirectory(dataFolder);
		Host.Reset(dataFolder);
		StubServer.LocalServer server = new StubServer.LocalServer(dataFolder);
		Environment.SetEnvironmentVariable("STUB_SERVER_URL", server.Start(0));
		Scene.Build();
		Host.Frames(10);
		return server;
	}

	// Runs one command; false on quit.
	public static bool Run(string line, TextWriter output)
	{
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#"))
		{
			return true;
		}
		switch (words[0])
		{
		case "tap":
			if (!Host.Tap(Host.FindPath(words[1])))
			{
				output.WriteLine("no active object " + words[1]);
			}
			Host.Frames(2);
			break;
		case "swipe":
			Swipe(int.Parse(words[1]), int.Parse(words[2]), words[3], output);
			break;
		case "drag":
			Drag(Host.FindPath(words[1]), float.Parse(words[2], System.Globalization.CultureInfo.InvariantCulture),
				float.Parse(words[3], System.Globalization.CultureInfo.InvariantCulture), output, words[1]);
			break;
		case "key":
			Host.SetKey(Enum.Parse<KeyCode>(words[1]), true);
			Host.Frame();
			Host.SetKey(Enum.Parse<KeyCode>(words[1]), false);
			Host.Frame();
			break;
		case "background":
		case "foreground":
			Host.ApplicationPause(words[0] == "background");
			Host.Frame();
			break;
		case "wait":
			Host.RunSeconds(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture));
			break;
		case "show":
			foreach (GameObject root in Host.Roots)
			{
				if (words.Length < 2 || root.name == words[1].Split('/')[0])
				{
					Show(words.Length < 2 ? root : Host.FindPath(words[1]), "", output);
				}
			}
			break;
		case "quit":
			return false;
		default:
			output.WriteLine("unknown command " + words[0]);
			break;
		}
		return true;
	}

	// Presses the cube at board cell (x row from the bottom, y column), drags it one tile and releases.
	static void Swipe(int x, int y, string direction, TextWriter output)
	{
		GameCube cube = null;
		try
		{
			cube = GameEngine.GetInstance().GetCubeWithTarget(x, y);
		}
		catch (NullReferenceException)
		{
			// as a round ends the board still lists objects that are no longer cubes: the finger finds none
		}
		if (cube == null)
		{
			output.WriteLine("no cube at " + x + "," + y);
			return;
		}
		Vector2 start = new Vector2(300, 500);
		Vector2 delta = direction == "up" ? new Vector2(0, 60) : direction == "down" ? new Vector2(0, -60)
			: direction == "left" ? new Vector2(-60, 0) : new Vector2(60, 0);
		Host.Press(cube.gameObject, start);
		Host.Frame();
		Host.MoveTouch(new Vector2(start.x + delta.x, start.y + delta.y));
		Host.Release(cube.gameObject, new Vector2(start.x + delta.x, start.y + delta.y));
		Host.RunSeconds(2);
	}

	// Presses the object at the screen's centre, moves the touch by (dx, dy) screen pixels over ten frames and
	// releases it there.
	static void Drag(GameObject go, float dx, float dy, TextWriter output, string path)
	{
		Vector2 start = new Vector2(Host.ScreenWidth / 2f, Host.ScreenHeight / 2f);
		if (!Host.Press(go, start))
		{
			output.WriteLine("no active object " + path);
			return;
		}
		for (int i = 1; i <= 10; i++)
		{
			Host.Frame();
			Host.MoveTouch(new Vector2(start.x + dx * i / 10, start.y + dy * i / 10));
		}
		Host.Frame();
		Host.Release(go, new Vector2(start.x + dx, start.y + dy));
		Host.RunSeconds(0.5f);
	}

	// The renderer's stand-in: active objects with their label texts and sprite names.
	static void Show(GameObject go, string indent, TextWriter output)
	{
		if (go == null || !go.activeInHierarchy)
		{
			return;
		}
		StringBuilder line = new StringBuilder(indent + go.name);
		// read as they are: a lookup must not grow a component on a blank placeholder
		UILabel label = Array.Find(go.GetComponents(typeof(UILabel)), c => true) as UILabel;
		if (label != null && !string.IsNullOrEmpty(label.text))
		{
			line.Append(" \"" + label.text + "\"");
		}
		UISprite sprite = Array.Find(go.GetComponents(typeof(UISprite)), c => true) as UISprite;
		if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName))
		{
			line.Append(" [" + sprite.spriteName + "]");
		}
		output.WriteLine(line);
		for (int i = 0; i < go.transform.childCount; i++)
		{
			Show(go.transform.GetChild(i).gameObject, indent + "  ", output);
		}
	}
}
