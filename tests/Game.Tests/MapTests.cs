/*
 * These tests check the main menu and the stage map by driving Play. Several of them use two or
 * more runs on one data folder: a later Play built on the earlier Folder starts from what that run
 * saved, so lock and star sprites, sound switches and the play-time count in PlayerPrefs can be
 * compared across restarts. Sprites are read by name through Play.Sprite, and views are compared
 * through UIManager's constants.
 */
using UnityEngine;
using UnityHost;
using Xunit;

public class MapTests
{
	/// <summary>
	/// This is the path prefix of the stage buttons in chapter 1; stage buttons are named Stage1,
	/// Stage2 and so on under it.
	/// </summary>
	const string Chapter1 = "MapPanel/AAATempO/chapter1/";

	[Fact]
	public void TheMapShowsLocksAndStarsAndKeepsProgress()
	{
		string folder;
		// The first run clears stage 1 with 3 stars. The second run must then show stage 1 with
		// three stars, stage 2 unlocked and stage 3 still locked.
		using (Play first = new Play())
		{
			folder = first.Folder;
			Assert.Equal("StageOn", first.Sprite(Chapter1 + "Stage1/stageBg"));
			Assert.Equal("StageOff", first.Sprite(Chapter1 + "Stage2/stageBg"));
			StageManager.GetInstance().StageClear(1, 3);
		}
		using Play again = new Play(folder);
		Assert.Equal("StageStar3", again.Sprite(Chapter1 + "Stage1/stageBg"));
		Assert.Equal("StageOn", again.Sprite(Chapter1 + "Stage2/stageBg"));
		Assert.Equal("StageOff", again.Sprite(Chapter1 + "Stage3/stageBg"));
		Assert.Equal(3, StageManager.StageStars(1));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TheMenuLetsANewPlayerInAndAReturningOneAfterTheDailyShare()
	{
		using (Play fresh = new Play())
		{
			Assert.Equal(UIManager.MAIN_MENU_VIEW, UIManager.GetInstance().CurrentView());
			Assert.False(fresh.Find("MapPanel").activeSelf);
			fresh.Do("tap MainMenuView/ContinueGameButton");
			Assert.Equal(UIManager.MAP_PANEL_VIEW, UIManager.GetInstance().CurrentView());
		}
		using Play back = new Play(Play.Cleared(1));
		const string Vip = "MessageWindow/vipWindowPrefab(Clone)";
		back.Do("tap MainMenuView/ContinueGameButton", "wait 1", "tap " + Vip + "/PurchaseVIPButton", "wait 1");
		Assert.Equal(UIManager.MAIN_MENU_VIEW, UIManager.GetInstance().CurrentView());
		Assert.Equal("Purchase failed! Try it later!", back.Find("MessageWindow/warningWindowPrefab(Clone)/Message-Label").GetComponent<UILabel>().text);
		back.Do("tap MessageWindow/warningWindowPrefab(Clone)/MessageOKButton", "tap " + Vip + "/PurchaseVIPCloseButton", "wait 1");
		Assert.Null(back.Find(Vip));
		back.ToMap();
		Assert.Equal(UIManager.MAP_PANEL_VIEW, UIManager.GetInstance().CurrentView());
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void AStageButtonOpensItsDescriptionALockedOneDoesNothingAndTheMapDrags()
	{
		using Play play = new Play();
		play.ToMap();
		// Stage 2 is still locked on a fresh run, so tapping it neither shows the description nor
		// changes the selected stage from 1.
		play.Do("tap " + Chapter1 + "Stage2", "wait 1");
		Assert.False(MainView.GetInstance().IsStageViewShow());
		Assert.Equal(1, UserManager.GetInstance().Stage);

		play.Do("tap " + Chapter1 + "Stage1", "wait 1");
		Assert.True(MainView.GetInstance().IsStageViewShow());
		// Once its tween has run, the description panel rests at x 0.
		Assert.Equal(0f, play.Find("MainView/stageViewObj").transform.localPosition.x);

		play.Do("tap MainView/stageViewObj/StageDescribeCloseButton", "wait 1");
		Assert.False(MainView.GetInstance().IsStageViewShow());
		Assert.Equal(1, UIManager.GetInstance().CurrentView());

		// a drag to the left moves the map one chapter on, a short one snaps back, and the label follows
		Transform content = play.Find("MapPanel/AAATempO").transform;
		play.Do("drag " + Chapter1 + "mapSec -200 0", "drag MapPanel/AAATempO/chapter2/mapSec 10 0");
		Assert.Equal("Chapter 2", play.Find("MapPanel/chapterLabel").GetComponent<UILabel>().text);
		// The content is shifted by minus chapter 2's x, which puts chapter 2 at the centre. The
		// short 10-unit drag therefore left it where the first drag put it.
		Assert.Equal(-play.Find("MapPanel/AAATempO/chapter2").transform.localPosition.x, content.localPosition.x);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void MusicAndSoundSwitchesAreKeptAcrossRuns()
	{
		string folder;
		using (Play first = new Play())
		{
			folder = first.Folder;
			Assert.Equal("PopWindowCheckOn", first.Sprite("MainView/bottomObjs/MusicButton"));
			// Tapping each switch once turns both off. The second run must read both as off from
			// the saved settings, and one more tap turns music back on.
			first.Do("tap MainView/bottomObjs/MusicButton", "tap MainView/bottomObjs/SoundButton");
			Assert.Equal("PopWindowCheckOff", first.Sprite("MainView/bottomObjs/MusicButton"));
		}
		using Play again = new Play(folder);
		Assert.False(SettingManager.GetInstance().IsBGMEnable());
		Assert.False(SettingManager.GetInstance().IsSEEnable());
		Assert.Equal("PopWindowCheckOff", again.Sprite("MainView/bottomObjs/SoundButton"));
		again.Do("tap MainView/bottomObjs/MusicButton");
		Assert.True(SettingManager.GetInstance().IsBGMEnable());
	}

	[Fact]
	public void TheSecondsPlayedTodayAreAddedWhenTheAppLeavesTheScreenAndKeptForTheNextRun()
	{
		string folder;
		int played;
		using (Play first = new Play())
		{
			folder = first.Folder;
			// Sleeping just over a second makes sure at least one whole second is counted when the
			// app goes to the background.
			System.Threading.Thread.Sleep(1100);
			first.Do("background");
			played = PlayerPrefs.GetInt("RewardPlayTimeValue", 0);
			Assert.True(played >= 1);
			// the count starts again when the app comes back: the time away is not played time
			System.Threading.Thread.Sleep(1100);
			first.Do("foreground", "background");
			Assert.Equal(played, PlayerPrefs.GetInt("RewardPlayTimeValue", 0));
		}
		using (Play again = new Play(folder))
		{
			System.Threading.Thread.Sleep(1100);
			again.Do("background");
			// The new run adds its seconds to the count the earlier run stored, rather than
			// starting again.
			Assert.True(PlayerPrefs.GetInt("RewardPlayTimeValue", 0) > played);
			played = PlayerPrefs.GetInt("RewardPlayTimeValue", 0);
		}
		// the same day a year later is another day: the count starts from nothing
		string prefs = System.IO.Path.Combine(folder, "playerprefs.json");
		var stored = System.Text.Json.Nodes.JsonNode.Parse(System.IO.File.ReadAllText(prefs));
		stored["strings"]["RewardPlayTimeDate"] = System.DateTime.Now.AddYears(-1).ToString();
		// The file is edited between runs, so the next Play loads the date one year back.
		System.IO.File.WriteAllText(prefs, stored.ToJsonString());
		using Play later = new Play(folder);
		System.Threading.Thread.Sleep(1100);
		later.Do("background");
		// The earlier total covers two runs, while the new day counts only about one second, so it
		// comes out smaller.
		Assert.True(PlayerPrefs.GetInt("RewardPlayTimeValue", 0) < played);
	}
}
