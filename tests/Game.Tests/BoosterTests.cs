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
			block[i] = engine.GetCubeWithTarget(3 + i / 3, 3 + i % 3);
		}
		PackageManager.GetInstance().AddBooster(3, 1);
		play.Do("tap GameBottomBannerView/prop3Script");
		Host.Tap(block[4].gameObject);
		play.Do("wait 4");
		Assert.All(block, cube => Assert.True(cube == null));
		Assert.Equal(0, PackageManager.GetInstance().GetBoosterNum(3));
		Assert.Equal(0, engine.FlyingPropsNum);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ArmingOneBoosterDisarmsTheOtherAndASecondTapDisarmsIt()
	{
		using Play play = new Play(Play.Cleared(2));
		play.StartStage(3);
		PackageManager.GetInstance().AddBooster(1, 1);
		PackageManager.GetInstance().AddBooster(2, 1);
		play.Do("tap GameBottomBannerView/prop1Script", "tap GameBottomBannerView/prop2Script");
		Assert.False(GameBottomBannerView.GetInstance().ChuiPressed);
		Assert.True(GameBottomBannerView.GetInstance().ZuanPressed);
		play.Do("tap GameBottomBannerView/prop2Script");
		Assert.False(GameBottomBannerView.GetInstance().ZuanPressed);
		Assert.Equal(1, PackageManager.GetInstance().GetBoosterNum(2));
	}
}
