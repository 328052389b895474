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
	readonly StubServer.LocalServer _server;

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
		_server = Program.Start(Folder);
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

	// Opens a stage from the map and starts it; the board is built when this returns.
	public void StartStage(int stage)
	{
		int chapter = (stage - 1) / MapPanel.LEVEL_PER_CHAPTER + 1;
		Do("tap MapPanel/AAATempO/chapter" + chapter + "/Stage" + ((stage - 1) % MapPanel.LEVEL_PER_CHAPTER + 1),
			"tap MainView/stageViewObj/PlayGameButton", "wait 3");
	}

	public void Dispose()
	{
		_server.Stop();
	}
}
