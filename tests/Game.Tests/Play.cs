using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityHost;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One run of the game through the start, on a fresh data folder (or a given one, to see what a restart keeps).
public sealed class Play : IDisposable
{
	public readonly string Folder;
	public readonly StringWriter Output = new StringWriter();
	public readonly StubServer.LocalServer Server;
	readonly TextWriter _console = Console.Out;

	// A data folder in which the stages up to the given one are cleared, as a player who got there.
	public static string Cleared(int stage)
	{
		using Play first = new Play();
		for (int s = 1; s <= stage; s++)
		{
			StageManager.GetInstance().StageClear(s, 1);
		}
		return first.Folder;
	}

	public Play(string folder = null)
	{
		Folder = folder ?? Path.Combine(Path.GetTempPath(), "match3-test-" + Guid.NewGuid().ToString("N"));
		// the game's lazy singletons live as long as the process does: a new run starts without them
		foreach (Type t in typeof(GameEngine).Assembly.GetTypes())
		{
			FieldInfo f = t.GetField("_instance", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
			if (f != null && !t.ContainsGenericParameters)
			{
				f.SetValue(null, null);
			}
		}
		typeof(Facebook.Unity.FB).GetField("_loggedIn", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
		Console.SetOut(Output);
		Server = Program.Start(Folder);
	}

	public void Do(params string[] commands)
	{
		foreach (string c in commands)
		{
			Program.Run(c, Output);
		}
	}

	public GameObject Find(string path)
	{
		return Host.FindPath(path);
	}

	public string Sprite(string path)
	{
		return (Find(path).GetComponent(typeof(UISprite)) as UISprite).spriteName;
	}

	public static T Get<T>(object target, string field)
	{
		return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
	}

	public static void Set(object target, string field, object value)
	{
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
	}

	// A button of a window's prefab, put into the window the game opened (the prefabs' contents are not written).
	public GameObject Button<T>(string window) where T : Component
	{
		GameObject button = Host.CreateRoot(typeof(T).Name, true);
		button.transform.parent = Find(window).transform;
		button.AddComponent<T>();
		Host.Frame();
		return button;
	}

	// Opens a stage from the map and starts it; the board is built when this returns.
	public void StartStage(int stage)
	{
		int chapter = (stage - 1) / MapPanel.LEVEL_PER_CHAPTER + 1;
		Do("tap MapPanel/AAATempO/chapter" + chapter + "/Stage" + ((stage - 1) % MapPanel.LEVEL_PER_CHAPTER + 1),
			"tap MainView/stageViewObj/PlayGameButton", "wait 3");
	}

	public void Dispose()
	{
		Server.Stop();
		Console.SetOut(_console);
	}
}
