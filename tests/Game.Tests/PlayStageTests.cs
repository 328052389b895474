/*
 * Exercises stage play through the hosted game. Tests start stages with Play, drive input with
 * scripted commands (swipe, wait, tap, key), then read engine private fields, views, sprites and
 * Host.Errors, and every test asserts at its end that Host.Errors is empty. MatchingSwap takes a
 * snapshot of cube types from Types and tests trial swaps with Lines, so tests find a move for
 * whatever board they get instead of hard-coding one. OnGrid swaps a static StageData grid by
 * reflection for one round and restores it in finally, so later tests see the shipped grid.
 */
using UnityEngine;
using UnityHost;
using Xunit;

public class PlayStageTests
{
	// A swap of (x,y) with its right or upper neighbour that lines up three of a kind (or, with match
	// false, that lines up none), or null.
	public static (int x, int y, string dir)? MatchingSwap(GameEngine engine, bool match = true)
	{
		// Rows are scanned by x and columns by y, and the first swap that qualifies in this order
		// is returned, so the same board always yields the same swap.
		for (int x = 0; x < engine.row; x++)
		{
			for (int y = 0; y < engine.colum; y++)
			{
				// "right" steps y by one and "up" steps x by one; only these two are tried, since
				// the left and down swaps are the same pairs seen from the other cell.
				foreach (var (dx, dy, dir) in new[] { (0, 1, "right"), (1, 0, "up") })
				{
					// A fresh snapshot is taken for each attempt because the trial swap below
					// changes t in place, and reusing one array would keep earlier trial swaps.
					int[,] t = Types(engine);
					// Skips pairs that run off the board and cells whose type is zero or less,
					// which Lines also never counts as matching.
					if (x + dx >= engine.row || y + dy >= engine.colum || t[x, y] <= 0 || t[x + dx, y + dy] <= 0)
					{
						continue;
					}
					(t[x, y], t[x + dx, y + dy]) = (t[x + dx, y + dy], t[x, y]);
					// Only the two moved cells can start a new line, so checking them is enough;
					// with match false this returns the first swap where neither lines up.
					if ((Lines(t, x, y) || Lines(t, x + dx, y + dy)) == match)
					{
						return (x, y, dir);
					}
				}
			}
		}
		// When no swap fits, callers that read .Value fail with InvalidOperationException.
		return null;
	}

	/// <summary>
	/// True when (x,y) has a positive type and runs of the same type on both sides add up to at
	/// least two along x or along y, so the cell lies in a line of three or more; e.g. equal types
	/// at x=2,3,4 give, for x=3, Run(1,0)=1 plus Run(-1,0)=1, which is 2.
	/// </summary>
	static bool Lines(int[,] t, int x, int y)
	{
		int v = t[x, y];
		// Counts equal cells starting one step away in direction (dx,dy), stopping at the board
		// edge or the first different type.
		int Run(int dx, int dy)
		{
			int n = 0;
			for (int i = x + dx, j = y + dy; i >= 0 && j >= 0 && i < t.GetLength(0) && j < t.GetLength(1) && t[i, j] == v; i += dx, j += dy)
			{
				n++;
			}
			return n;
		}
		// Opposite directions are summed so the cell may sit anywhere in the line, not only at its
		// end.
		return v > 0 && (Run(1, 0) + Run(-1, 0) >= 2 || Run(0, 1) + Run(0, -1) >= 2);
	}

	// board types, row by row
	static int[,] Types(GameEngine engine)
	{
		// Copying the types into an array lets tests compare whole boards by value with
		// Assert.Equal.
		int[,] t = new int[engine.row, engine.colum];
		for (int x = 0; x < engine.row; x++)
		{
			for (int y = 0; y < engine.colum; y++)
			{
				t[x, y] = engine.GetCubeTypeEx(x, y);
			}
		}
		return t;
	}

	[Fact]
	public void ASwapWithoutAMatchSwapsBackAndAShortDragIsNoSwap()
	{
		using Play play = new Play(Play.Cleared(2));
		play.StartStage(3);
		GameEngine engine = GameEngine.GetInstance();
		int[,] before = Types(engine);
		// A press and release ten pixels apart with one frame between is expected to be too short
		// to count as a swap, so _switchingPass stays false and the board is unchanged.
		GameCube cube = engine.GetCubeWithTarget(5, 4);
		Host.Press(cube.gameObject, new Vector2(300, 500));
		Host.Frame();
		Host.Release(cube.gameObject, new Vector2(310, 505));
		play.Do("wait 2");
		Assert.False(Play.Get<bool>(engine, "_switchingPass"));
		Assert.Equal(before, Types(engine));

		// A swap that lines up nothing sets _switchingPass, yet the board equals the snapshot
		// afterwards, so the cubes swapped back, and the score stays zero.
		var swap = MatchingSwap(engine, false);
		play.Do($"swipe {swap.Value.x} {swap.Value.y} {swap.Value.dir}", "wait 2");
		Assert.True(Play.Get<bool>(engine, "_switchingPass"));
		Assert.Equal(before, Types(engine));
		Assert.Equal(0, GameView.GetInstance().Score);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void PlayBuildsTheBoardAndAMatchingSwipeClearsAndScores()
	{
		using Play play = new Play();
		play.StartStage(1);
		GameEngine engine = GameEngine.GetInstance();
		Assert.Equal(2, UIManager.GetInstance().CurrentView());
		for (int x = 0; x < engine.row; x++)
		{
			for (int y = 0; y < engine.colum; y++)
			{
				Assert.NotNull(engine.GetCubeWithTarget(x, y));
			}
		}
		// stage 1 teaches the first swap: every other cell is covered
		play.Do("swipe 3 3 down", "wait 3");
		// After the tutorial's fixed swipe the score rises and every cell still has a cube, which
		// shows the cleared cells were refilled.
		Assert.True(GameView.GetInstance().Score > 0);
		for (int x = 0; x < engine.row; x++)
		{
			for (int y = 0; y < engine.colum; y++)
			{
				Assert.NotNull(engine.GetCubeWithTarget(x, y));
			}
		}
		Assert.Empty(Host.Errors);
	}
}

public class StageEndTests
{
	// runs a round on a stage grid changed from the shipped one
	static void OnGrid(int stage, System.Action<int[,]> change, System.Action round)
	{
		// Reads the private static field named stageNData, e.g. stage3Data for stage 3; for a
		// stage without one, field is null and GetValue throws.
		System.Reflection.FieldInfo field = typeof(StageData).GetField("stage" + stage + "Data", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);
		// Clone gives a separate int array, so change edits the copy and plain stays intact for
		// the restore.
		int[,] plain = (int[,])field.GetValue(null), grid = (int[,])plain.Clone();
		change(grid);
		field.SetValue(null, grid);
		try
		{
			round();
		}
		finally
		{
			// The restore runs even when an assertion in round fails, so no other test sees the
			// changed grid.
			field.SetValue(null, plain);
		}
	}

	[Fact]
	public void WinningAStageKeepsItsStarsAndUnlocksTheNext()
	{
		// stage 3 played on a board whose goal is a score of 100: one match wins it
		OnGrid(3, grid => { grid[10, 0] = StageManager.MODE_SCORE; grid[10, 2] = 100; }, () =>
		{
			using Play play = new Play(Play.Cleared(2));
			play.StartStage(3);
			var swap = PlayStageTests.MatchingSwap(GameEngine.GetInstance());
			play.Do($"swipe {swap.Value.x} {swap.Value.y} {swap.Value.dir}", "wait 8");
			Assert.Equal(1, UIManager.GetInstance().CurrentView());
			Assert.True(StageManager.StageStars(3) >= 1);
			// The stage background sprite name is built from the star count, e.g. two stars
			// expects StageStar2; the next stage shows StageOn once unlocked.
			Assert.Equal("StageStar" + StageManager.StageStars(3), play.Sprite("MapPanel/AAATempO/chapter1/Stage3/stageBg"));
			Assert.False(StageManager.StageLocked(4));
			Assert.Equal("StageOn", play.Sprite("MapPanel/AAATempO/chapter1/Stage4/stageBg"));
			Assert.Empty(UnityHost.Host.Errors);
		});
	}

	[Fact]
	public void ATargetMetByGatheredJewelsLandingAfterTheCubesSettleWinsTheStage()
	{
		// stage 1 gathering three blue (2) jewels: the tutorial's first swap matches three, which fly
		// to the banner and land after the board has settled
		OnGrid(1, grid => { grid[10, 4] = 3; grid[12, 1] = 2; }, () =>
		{
			using Play play = new Play();
			play.StartStage(1);
			play.Do("swipe 3 3 down", "wait 5");
			// The gather label counts down to 0 only once the three jewels have landed, after the
			// board settles.
			Assert.Equal("0", play.Find("GameTopBannerView/targetGatherObj/gather1Obj/gatherLabel1").GetComponent<UILabel>().text);
			Assert.Equal(1, UIManager.GetInstance().CurrentView());
			Assert.True(StageManager.StageStars(1) >= 1);
			Assert.Empty(UnityHost.Host.Errors);
		});
	}

	// starts stage 1 and lets its clock run out
	static GameEngine Lose(Play play)
	{
		play.StartStage(1);
		GameEngine engine = GameEngine.GetInstance();
		// Setting the start time timeLimit plus one second in the past makes the round overdue,
		// e.g. a 60 s limit gives a start 61 s ago, so the next frames end it as lost.
		Play.Set(engine, "_gameStartTime", System.DateTime.Now.AddSeconds(-Play.Get<int>(engine, "timeLimit") - 1));
		play.Do("wait 2");
		Assert.NotNull(play.Find("MessageWindow/stageFailedWindowPrefab(Clone)"));
		Assert.True(Play.Get<bool>(engine, "_gamePause"));
		return engine;
	}

	[Fact]
	public void LosingAndGoingBackLeavesTheStageUncleared()
	{
		using Play play = new Play();
		Lose(play);
		play.Do("tap MessageWindow/stageFailedWindowPrefab(Clone)/ContinueBackButton", "wait 1");
		Assert.Equal(1, UIManager.GetInstance().CurrentView());
		Assert.Null(play.Find("MessageWindow/stageFailedWindowPrefab(Clone)"));
		// Going back after a loss leaves stage 1 with no stars and stage 2 still locked.
		Assert.Equal(0, StageManager.StageStars(1));
		Assert.True(StageManager.StageLocked(2));
		Assert.Empty(UnityHost.Host.Errors);
	}

	[Fact]
	public void AStagePlayedAgainStartsFromItsOwnGrid()
	{
		const string Left = "GameTopBannerView/targetGatherObj/gather1Obj/gatherLabel1";
		using Play play = new Play(Play.Cleared(2));
		play.StartStage(3);
		// The label before any move holds the full target; after a match lowers it and the round
		// is lost and restarted, it must show this value again, so a replay starts from the stage
		// grid and not from the played board.
		string full = play.Find(Left).GetComponent<UILabel>().text;
		var swap = PlayStageTests.MatchingSwap(GameEngine.GetInstance());
		play.Do($"swipe {swap.Value.x} {swap.Value.y} {swap.Value.dir}", "wait 3");
		Assert.True(int.Parse(play.Find(Left).GetComponent<UILabel>().text) < int.Parse(full));

		GameEngine engine = GameEngine.GetInstance();
		Play.Set(engine, "_gameStartTime", System.DateTime.Now.AddSeconds(-Play.Get<int>(engine, "timeLimit") - 1));
		play.Do("wait 2");
		play.Do("tap MessageWindow/stageFailedWindowPrefab(Clone)/ContinueBackButton");
		play.StartStage(3);
		Assert.Equal(full, play.Find(Left).GetComponent<UILabel>().text);
		Assert.Empty(UnityHost.Host.Errors);
	}

	[Fact]
	public void RunningOutOfTimeLosesAndAVideoPlaysOn()
	{
		using Play play = new Play();
		GameEngine engine = Lose(play);

		play.Do("tap MessageWindow/stageFailedWindowPrefab(Clone)/VideoAdsStageBonusButton", "wait 2");
		Assert.Null(play.Find("MessageWindow/stageFailedWindowPrefab(Clone)"));
		// Watching the video closes the failed window and clears the pause, so the same round goes
		// on.
		Assert.False(Play.Get<bool>(engine, "_gamePause"));
		Assert.Equal(2, UIManager.GetInstance().CurrentView());
		Assert.Empty(UnityHost.Host.Errors);
	}
}

public class BackKeyTests
{
	[Fact]
	public void BackPausesTheRoundAndResumeGoesOn()
	{
		using Play play = new Play(Play.Cleared(2));
		play.StartStage(3);
		GameEngine engine = GameEngine.GetInstance();
		play.Do("key Escape", "wait 1");
		Assert.True(Play.Get<bool>(engine, "_gamePause"));
		play.Do("tap MessageWindow/pauseWindowPrefab(Clone)/PauseResumeButton", "wait 1");
		Assert.False(Play.Get<bool>(engine, "_gamePause"));
		Assert.Null(play.Find("MessageWindow/pauseWindowPrefab(Clone)"));
		Assert.Empty(UnityHost.Host.Errors);
	}

	[Fact]
	public void BackOnTheMapClosesTheStageViewThenAsksToQuit()
	{
		using Play play = new Play();
		play.ToMap();
		// The first Escape only closes the stage view without quitting; a second Escape asks, and
		// only OK quits.
		play.Do("tap MapPanel/AAATempO/chapter1/Stage1", "wait 1", "key Escape", "wait 1");
		Assert.False(MainView.GetInstance().IsStageViewShow());
		Assert.False(UnityHost.Host.QuitCalled);
		play.Do("key Escape", "wait 1");
		play.Do("tap MessageWindow/messageWindowPrefab(Clone)/MessageOKButton");
		Assert.True(UnityHost.Host.QuitCalled);
		Assert.Empty(UnityHost.Host.Errors);
	}
}

public class GameOverTests
{
	[Fact]
	public void RestartIsForVipOnlyAndAStoredReceiptIsRefused()
	{
		using Play play = new Play(Play.Cleared(2));
		// A receipt stored in prefs does not let the player restart: the VIP window opens, the
		// record is erased and the round stays paused.
		PlayerPrefs.SetString("VipReceiptRecord", "receipt");
		play.StartStage(3);
		play.Do("key Escape", "wait 1");
		play.Do("tap MessageWindow/pauseWindowPrefab(Clone)/PauseRestartButton", "wait 1");
		Assert.NotNull(play.Find("MessageWindow/vipWindowPrefab(Clone)"));
		Assert.Equal("", PlayerPrefs.GetString("VipReceiptRecord", ""));
		Assert.True(Play.Get<bool>(GameEngine.GetInstance(), "_gamePause"));
		Assert.Empty(UnityHost.Host.Errors);
	}

	[Fact]
	public void GivingUpARoundEndsItAndShowsAnInterstitial()
	{
		using Play play = new Play(Play.Cleared(2));
		play.StartStage(3);
		play.Do("key Escape", "wait 1");
		play.Do("tap MessageWindow/pauseWindowPrefab(Clone)/PauseBackButton", "tap MessageWindow/messageWindowPrefab(Clone)/MessageOKButton", "wait 1");
		Assert.Equal(UIManager.MAIN_MENU_VIEW, UIManager.GetInstance().CurrentView());
		Assert.True(play.Find("MainMenuView/ContinueGameButton").activeInHierarchy);
		Assert.Null(play.Find("MessageWindow/pauseWindowPrefab(Clone)"));
		Assert.False(Play.Get<bool>(GameEngine.GetInstance(), "_gamePlaying"));
		// "Displayed" in the output is taken as the sign that the interstitial was shown.
		Assert.Contains("Displayed", play.Output.ToString());
		Assert.Empty(UnityHost.Host.Errors);
	}
}

public class ReviewTests
{
	[Fact]
	public void TheReviewPromptComesBackAfterLaterAndOkRewardsOnce()
	{
		const string Review = "MessageWindow/reviewWindowPrefab(Clone)";
		using Play play = new Play(Play.Cleared(15));
		play.StartStage(16);
		// Later dismisses the prompt and it comes back on the next start of stage 16; OK then adds
		// exactly 5000 coins and sets ReviewRewarded.
		int corns = UserManager.GetInstance().Corns;
		play.Do("tap " + Review + "/ReviewWindowLaterButton", "wait 1");
		Assert.Null(play.Find(Review));
		play.Do("key Escape", "wait 1", "tap MessageWindow/pauseWindowPrefab(Clone)/PauseBackButton",
			"tap MessageWindow/messageWindowPrefab(Clone)/MessageOKButton", "wait 1");
		play.StartStage(16);
		play.Do("tap " + Review + "/ReviewWindowOKButton", "wait 1");
		Assert.Null(play.Find(Review));
		Assert.Equal(corns + 5000, UserManager.GetInstance().Corns);
		Assert.Equal("market://details?id=com.example.app", UnityHost.Host.OpenedUrls[UnityHost.Host.OpenedUrls.Count - 1]);
		Assert.True(UserRewardManager.GetInstance().ReviewRewarded);
		Assert.Empty(UnityHost.Host.Errors);
	}
}
