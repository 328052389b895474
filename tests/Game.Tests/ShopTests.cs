using UnityEngine;
using UnityHost;
using Xunit;

public class ShopTests
{
	const string Store = "MessageWindow/goldCornsPurchaseWindowPrefab(Clone)";

	[Fact]
	public void AVideoWatchedToTheEndGivesItsCoinsAndTheyAreKept()
	{
		string folder;
		int corns;
		using (Play play = new Play())
		{
			folder = play.Folder;
			corns = UserManager.GetInstance().Corns;
			play.Do("tap MainView/bottomObjs/VideoAdsCoinsBonusButton");
			Assert.Equal(corns + 100, UserManager.GetInstance().Corns);
			Assert.Empty(Host.Errors);
		}
		using Play again = new Play(folder);
		Assert.Equal(corns + 100, UserManager.GetInstance().Corns);
	}

	[Fact]
	public void AStorePurchaseThatIsNotPaidGivesNothing()
	{
		using Play play = new Play();
		int corns = UserManager.GetInstance().Corns;
		play.Do("tap MainView/topObjs/PurchaseCoinsButton", "wait 1");
		Assert.Equal(StoreWindow.TAB_COINS, play.Find(Store).GetComponent<StoreWindow>().CurrentTabIndex);
		Host.Tap(play.Button<PurchaseIAP>(Store));
		play.Do("wait 1");
		Assert.Equal(corns, UserManager.GetInstance().Corns);
		Assert.False(IAPConnection.GetInstance().Purchasing);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void BoostersBoughtWithCoinsComeInFivesWhileTheCoinsLast()
	{
		using Play play = new Play();
		int corns = UserManager.GetInstance().Corns;
		int pack = PackageManager.GetInstance().GetBoosterPrice(1) * 5;
		play.Do("tap MainView/topObjs/PurchaseCoinsButton", "wait 1");
		GameObject buy = play.Button<PurchaseBoosterItemScript>(Store);
		for (int i = 0; i <= corns / pack; i++)
		{
			Host.Tap(buy);
		}
		Assert.Equal(corns % pack, UserManager.GetInstance().Corns);
		Assert.Equal(corns / pack * 5, PackageManager.GetInstance().GetBoosterNum(1));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ADailyShareStartsTheFreeContinue()
	{
		using Play play = new Play();
		Assert.False(PackageManager.GetInstance().IsFreeContinue);
		play.Do("wait 1", "tap MainView/bottomObjs/ShareButton", "wait 1");
		Assert.True(PackageManager.GetInstance().IsFreeContinue);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void LoggingInToFacebookRewardsOnceAndKeepsTheCoinsOnTheServer()
	{
		using Play play = new Play();
		int corns = UserManager.GetInstance().Corns;
		play.Do("tap MainView/bottomObjs/FacebookButton", "wait 1");
		GameObject connect = play.Button<FacebookConnectButton>("MessageWindow/facebookWindowPrefab(Clone)");
		Host.Tap(connect);
		Host.Tap(connect);
		play.Do("wait 11");
		Assert.Equal("local-player", DataServerManager.GetInstance().Facebook_ID);
		Assert.Equal(corns + 1000, UserManager.GetInstance().Corns);
		Assert.Single(play.Server.StoredPosts("launch"));
		var adds = play.Server.StoredPosts("add");
		Assert.Equal((corns + 1000).ToString(), adds[adds.Count - 1]["money"]);
		Assert.Equal("local-player", adds[adds.Count - 1]["facebook_id"]);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void MoreAppsListsTheHouseAds()
	{
		using Play play = new Play();
		play.Do("tap MainView/bottomObjs/MoreAppButton", "wait 1");
		Assert.Equal(10, UIManager.GetInstance().CurrentView());
		Assert.NotEqual("", PlayerPrefs.GetString("HouseAdConfigJsonString", ""));
		Assert.Empty(Host.Errors);
	}
}
