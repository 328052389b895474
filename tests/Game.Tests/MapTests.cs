using UnityEngine;
using UnityHost;
using Xunit;

public class MapTests
{
	const string Chapter1 = "MapPanel/AAATempO/chapter1/";

	[Fact]
	public void TheMapShowsLocksAndStarsAndKeepsProgress()
	{
		string folder;
		using (Play first = new Play())
		{
			folder = first.Folder;
			Assert.Equal("StageOn", first.Sprite(Chapter1 + "Stage1/stageBg"));
			Assert.Equal("StageOff", first.Sprite(Chapter1 + "Stage2/stageBg"));
			StageManager.GetInstance().StageClear(1, 3);
		}
		using Play again = new Play(folder);
		Assert.Equal("StageStar1", again.Sprite(Chapter1 + "Stage1/stageBg"));
		Assert.Equal("StageOn", again.Sprite(Chapter1 + "Stage2/stageBg"));
		Assert.Equal("StageOff", again.Sprite(Chapter1 + "Stage3/stageBg"));
		Assert.Equal(3, StageManager.StageStars(1));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void AStageButtonOpensItsDescriptionAndALockedOneDoesNothing()
	{
		using Play play = new Play();
		Transform stageView = play.Find("MainView/stageViewObj").transform;
		Vector3 hidden = stageView.localPosition;
		play.Do("tap " + Chapter1 + "Stage2", "wait 1");
		Assert.Equal(hidden.x, stageView.localPosition.x);
		Assert.Equal(1, UserManager.GetInstance().Stage);

		play.Do("tap " + Chapter1 + "Stage1", "wait 1");
		Assert.Equal(0f, stageView.localPosition.x);
		Assert.Equal(1, UserManager.GetInstance().Stage);

		play.Do("tap MainView/stageViewObj/StageDescribeCloseButton", "wait 1");
		Assert.NotEqual(0f, stageView.localPosition.x);
		Assert.Equal(1, UIManager.GetInstance().CurrentView());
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
}
