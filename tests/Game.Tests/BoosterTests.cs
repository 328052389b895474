/*
 * These tests drive the game's boosters end to end through Play. Each one starts stage 3 from a
 * folder where stages 1 and 2 are cleared, grants boosters through PackageManager, arms one by
 * tapping its button in the bottom banner, and then taps a cube and waits in steps so the
 * booster's effect and the refill can finish. Cubes are checked with ==, because Unity's
 * overloaded equality reports a destroyed object as null while Assert.Null would still see the
 * live reference. Each test ends by checking the booster count and that Host logged no errors.
 */
using UnityEngine;
using UnityHost;
using Xunit;

public class BoosterTests
{
	[Fact]
	public void AHammerOnACubeBreaksItAndSpendsTheBooster()
	{
		using Play play = new Play(Play.Cleared(2));
		play.StartStage(3);
		GameCube target = GameEngine.GetInstance().GetCubeWithTarget(4, 4);
		PackageManager.GetInstance().AddBooster(PackageManager.BOOSTER_CHUI, 1);
		play.Do("tap GameBottomBannerView/prop1Script");
		Assert.True(GameBottomBannerView.GetInstance().ChuiPressed);
		Host.Tap(target.gameObject);
		play.Do("wait 3");
		Assert.True(target == null);
		// The hammered cell at 4,4 holds a cube again after the wait, so the board refilled the
		// gap rather than leaving it empty.
		Assert.NotNull(GameEngine.GetInstance().GetCubeWithTarget(4, 4));
		Assert.Equal(0, PackageManager.GetInstance().GetBoosterNum(PackageManager.BOOSTER_CHUI));
		Assert.False(GameBottomBannerView.GetInstance().ChuiPressed);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ABombFliesToTheCubeAndBreaksTheBlockAroundIt()
	{
		using Play play = new Play(Play.Cleared(2));
		play.StartStage(3);
		GameEngine engine = GameEngine.GetInstance();
		GameCube[] block = new GameCube[9];
		for (int i = 0; i < 9; i++)
		{
			// i / 3 picks the row and i % 3 the column, so the array covers rows 3–5 and columns
			// 3–5. block[4] is the centre cell 4,4, which is where the tap lands.
			block[i] = engine.GetCubeWithTarget(3 + i / 3, 3 + i % 3);
		}
		PackageManager.GetInstance().AddBooster(3, 1);
		play.Do("tap GameBottomBannerView/prop3Script");
		Host.Tap(block[4].gameObject);
		play.Do("wait 4");
		Assert.All(block, cube => Assert.True(cube == null));
		Assert.Equal(0, PackageManager.GetInstance().GetBoosterNum(3));
		// FlyingPropsNum back at 0 shows the flying booster has landed and been counted off, not
		// merely that the cubes are gone.
		Assert.Equal(0, engine.FlyingPropsNum);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ADrillClearsTheTouchedRowAndTheTimeBoosterGivesTheClockAMinute()
	{
		using Play play = new Play(Play.Cleared(2));
		play.StartStage(3);
		GameEngine engine = GameEngine.GetInstance();
		GameCube[] row = new GameCube[engine.colum];
		for (int j = 0; j < row.Length; j++)
		{
			row[j] = engine.GetCubeWithTarget(4, j);
			Assert.NotNull(row[j]);
		}
		PackageManager.GetInstance().AddBooster(2, 1);
		PackageManager.GetInstance().AddBooster(PackageManager.BOOSTER_TIME, 1);
		play.Do("tap GameBottomBannerView/prop2Script");
		Host.Tap(row[6].gameObject);
		play.Do("wait 4");
		Assert.All(row, cube => Assert.True(cube == null));
		Assert.Equal(0, PackageManager.GetInstance().GetBoosterNum(2));

		// two minutes into the round (its clock follows the wall clock, which wait does not move)
		Play.Set(engine, "_gameStartTime", System.DateTime.Now.AddSeconds(-120));
		play.Do("wait 1");
		int left = ClockSeconds(play);
		play.Do("tap GameBottomBannerView/prop4Script", "wait 2");
		// The check reads the clock before and after the time booster. The range allows for
		// wall-clock seconds that pass between the two reads: a full minute added, minus up to
		// five seconds of real time, gives 55 to 60.
		Assert.InRange(ClockSeconds(play) - left, 55, 60);
		Assert.Equal(0, PackageManager.GetInstance().GetBoosterNum(PackageManager.BOOSTER_TIME));
		Assert.Equal(0, engine.FlyingPropsNum);
		Assert.Empty(Host.Errors);
	}

	// the seconds left that the round's clock shows (mm:ss)
	static int ClockSeconds(Play play)
	{
		string[] shown = play.Find("GameClock/Label").GetComponent<UILabel>().text.Split(':');
		// The label is split at the colon, so "02:30" gives 2 * 60 + 30 = 150 seconds.
		return int.Parse(shown[0]) * 60 + int.Parse(shown[1]);
	}

	[Fact]
	public void ArmingOneBoosterDisarmsTheOtherAndASecondTapDisarmsIt()
	{
		using Play play = new Play(Play.Cleared(2));
		play.StartStage(3);
		PackageManager.GetInstance().AddBooster(1, 1);
		PackageManager.GetInstance().AddBooster(2, 1);
		// Arming the second booster disarms the first, so only the drill's flag stays set. Tapping
		// the same button again clears it, and the count stays at 1 because nothing was spent.
		play.Do("tap GameBottomBannerView/prop1Script", "tap GameBottomBannerView/prop2Script");
		Assert.False(GameBottomBannerView.GetInstance().ChuiPressed);
		Assert.True(GameBottomBannerView.GetInstance().ZuanPressed);
		play.Do("tap GameBottomBannerView/prop2Script");
		Assert.False(GameBottomBannerView.GetInstance().ZuanPressed);
		Assert.Equal(1, PackageManager.GetInstance().GetBoosterNum(2));
	}
}
