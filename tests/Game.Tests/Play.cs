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
		Assert.DoesNotContain("no active object", Output.ToString());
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

	// From the main menu to the map, as the menu's continue button lets a player in: free for a new player, else
	// behind the daily share's free continue.
	public void ToMap()
	{
		if (StageManager.HighestStage > 0 && !PackageManager.GetInstance().IsFreeContinue)
		{
			Do("wait 1", "tap MainView/bottomObjs/ShareButton", "tap MessageWindow/warningWindowPrefab(Clone)/MessageOKButton");
		}
		Do("tap MainMenuView/ContinueGameButton");
	}

	// Opens a stage from the map and starts it; the board is built when this returns.
	public void StartStage(int stage)
	{
		if (UIManager.GetInstance().CurrentView() == UIManager.MAIN_MENU_VIEW)
		{
			ToMap();
		}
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
