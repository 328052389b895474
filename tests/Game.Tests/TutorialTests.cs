using UnityHost;
using Xunit;

// The tutorials whose steps cover the board and wait for a move, followed as their banners and hints say.
public class TutorialTests
{
	// a step's banner, which comes in once the board has settled from the move before
	static void Banner(Play play, string text)
	{
		string shown = null;
		for (int wait = 0; wait < 20 && shown != text; wait++)
		{
			play.Do("wait 0.1");
			shown = play.Find("MessageWindow/stageTargetBannerPrefab(Clone)/Label")?.GetComponent<UILabel>().text;
		}
		Assert.Equal(text, shown);
	}

	// what the renderer's stand-in prints for the board
	static string Board(Play play)
	{
		int from = play.Output.ToString().Length;
		play.Do("show GameEngine/_gamePanel");
		return play.Output.ToString().Substring(from);
	}

	[Fact]
	public void StageTwoMovesAJewelIntoTheCellThatAMatchUnderAHoleLeavesEmpty()
	{
		using Play play = new Play(Play.Cleared(1));
		play.StartStage(2);
		Banner(play, "Match jewels under a hole! There will be an empty grid.");
		play.Do("swipe 3 3 down");
		Banner(play, "Jewels can be moved to empty grid!");
		play.Do("swipe 2 1 right");
		Banner(play, "Great! Make all grid golden to finish this level!");
		// once the timed banner has gone, four seconds of real time without a match show a hint
		play.Do("wait 2");
		System.Threading.Thread.Sleep(4100);
		play.Do("wait 0.1");
		Assert.Contains("hintDotPrefab(Clone)", Board(play));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void AFlowerTutorialsMatchDestroysTheFlowerThenItsLastStepFollows()
	{
		using Play play = new Play(Play.Cleared(620));
		play.StartStage(621);
		Banner(play, "Match blue jewels nearby a blue flower to destroy it!");
		Assert.Contains("[CubeFoam_2_1]", Board(play));
		play.Do("swipe 4 4 down");
		Banner(play, "Great! Go on and make all grid golden to finish this level!");
		Assert.DoesNotContain("[CubeFoam_2_1]", Board(play));
		Assert.Empty(Host.Errors);
	}
}
