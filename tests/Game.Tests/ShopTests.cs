/*
 * Checks store, video reward, share, login and house-ad flows by tapping UI paths with Play.Do and
 * then reading manager singletons, windows, Host.OpenedUrls and Host.Errors. Two tests end one
 * Play and start another on the same Folder, so what the first run saved, coins or server records,
 * must be read back by the second. One test edits server-records.json between runs so the next run
 * finds higher values there and has to adopt them.
 */
using UnityEngine;
using UnityHost;
using Xunit;

public class ShopTests
{
	/// <summary>
	/// Path of the store window, opened from both the main view and a booster.
	/// </summary>
	const string Store = "MessageWindow/goldCornsPurchaseWindowPrefab(Clone)";

	[Fact]
	public void AVideoWatchedToTheEndGivesItsCoinsOrItsLifeAndTheCoinsAreKept()
	{
		string folder;
		int corns;
		// The inner using ends the first run before the second starts on the same folder, which
		// then checks that the video coins were kept.
		using (Play play = new Play())
		{
			folder = play.Folder;
			corns = UserManager.GetInstance().Corns;
			play.Do("tap MainView/bottomObjs/VideoAdsCoinsBonusButton");
			Assert.Equal(corns + 100, UserManager.GetInstance().Corns);
			play.Do("tap MainView/bottomObjs/VideoAdsLifeBonusButton");
			// The life video adds a life even when lives are full, giving one over MAX_LIVES.
			Assert.Equal(LifeManager.MAX_LIVES + 1, LifeManager.GetInstance().CurrentLives);
			Assert.Empty(Host.Errors);
		}
		using Play again = new Play(folder);
		Assert.Equal(corns + 100, UserManager.GetInstance().Corns);
	}

	[Fact]
	public void AStorePurchaseThatIsNotPaidGivesNothingAndTheStoreCloses()
	{
		using Play play = new Play();
		int corns = UserManager.GetInstance().Corns;
		play.Do("tap MainView/topObjs/PurchaseCoinsButton", "wait 1", "tap " + Store + "/coinsTabObj/PURCHASE_COINS_2000", "wait 1");
		// An inactive boosters tab shows the coins tab is still selected; an unpaid purchase
		// leaves the coins unchanged and clears Purchasing.
		Assert.False(play.Find(Store + "/boostersTabObj").activeSelf);
		Assert.Equal(corns, UserManager.GetInstance().Corns);
		Assert.False(IAPConnection.GetInstance().Purchasing);
		play.Do("tap " + Store + "/PurchaseCloseButton", "wait 1");
		Assert.Null(play.Find(Store));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ABoosterWithNoneLeftOpensTheStoreWhereFivesSellWhileTheCoinsLast()
	{
		using Play play = new Play(Play.Cleared(2));
		play.StartStage(3);
		int corns = UserManager.GetInstance().Corns;
		// The price of a pack of five boosters of type 1.
		int pack = PackageManager.GetInstance().GetBoosterPrice(1) * 5;
		play.Do("tap GameBottomBannerView/prop1Script", "wait 1");
		Assert.False(GameBottomBannerView.GetInstance().ChuiPressed);
		Assert.Equal(StoreWindow.TAB_BOOSTERS, play.Find(Store).GetComponent<StoreWindow>().CurrentTabIndex);
		// Taps one more time than the coins pay for, e.g. 1000 coins and a 300 pack give four
		// taps: three buy 15 boosters and leave 100 coins, the fourth shows the warning.
		for (int i = 0; i <= corns / pack; i++)
		{
			play.Do("tap " + Store + "/boostersTabObj/booster1/PurchaseBoosterItemScript");
		}
		Assert.Equal(corns % pack, UserManager.GetInstance().Corns);
		Assert.Equal(corns / pack * 5, PackageManager.GetInstance().GetBoosterNum(1));
		Assert.Equal("Not enough coins. Click \"Coins\" tab to buy more!", play.Find("MessageWindow/warningWindowPrefab(Clone)/Message-Label").GetComponent<UILabel>().text);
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
		const string Window = "MessageWindow/facebookWindowPrefab(Clone)";
		// Connect is tapped twice, yet the reward is expected once: 1000 coins and a single launch
		// post.
		play.Do("tap MainView/bottomObjs/FacebookButton", "wait 1", "tap " + Window + "/FacebookConnectButton", "wait 1",
			"tap " + Window + "/FacebookConnectButton", "wait 11");
		Assert.Equal("local-player", DataServerManager.GetInstance().Facebook_ID);
		Assert.Equal(corns + 1000, UserManager.GetInstance().Corns);
		Assert.Single(play.Server.StoredPosts("launch"));
		var adds = play.Server.StoredPosts("add");
		// The latest add post carries the new balance and the player's id.
		Assert.Equal((corns + 1000).ToString(), adds[adds.Count - 1]["money"]);
		Assert.Equal("local-player", adds[adds.Count - 1]["facebook_id"]);
		Assert.Equal("Connected", play.Find(Window + "/FacebookConnectButton/rewardLabel").GetComponent<UILabel>().text);
		play.Do("tap " + Window + "/FacebookCloseButton", "wait 1");
		Assert.Null(play.Find(Window));
		Assert.Empty(Host.Errors);

		// the next run on this folder reads back from the server what this one uploaded, and takes a
		// higher level or more coins that the server holds
		play.Dispose();
		string records = System.IO.Path.Combine(play.Folder, "server-records.json");
		string stored = System.IO.File.ReadAllText(records);
		Assert.Contains("\"money\":\"" + (corns + 1000) + "\"", stored);
		// Raises the stored money to 5000 over the start and cur_process to 7, so the next run
		// must take the higher level and coins from the server.
		System.IO.File.WriteAllText(records, stored
			.Replace("\"money\":\"" + (corns + 1000) + "\"", "\"money\":\"" + (corns + 5000) + "\"")
			.Replace("\"cur_process\":\"" + StageManager.HighestStage + "\"", "\"cur_process\":\"7\""));
		using Play again = new Play(play.Folder);
		again.Do("wait 1");
		Assert.Contains("returned  cash=" + (corns + 5000), again.Output.ToString());
		Assert.Equal(corns + 5000, UserManager.GetInstance().Corns);
		Assert.Equal(7, StageManager.HighestStage);
	}

	[Fact]
	public void MoreAppsListsTheHouseAds()
	{
		using Play play = new Play();
		const string List = "MoreAppsView/HouseAdList/";
		play.Do("wait 1", "tap MainView/bottomObjs/MoreAppButton", "wait 1");
		Assert.Equal(10, UIManager.GetInstance().CurrentView());
		UITexture first = play.Find(List + "firstListItemTexture").GetComponent<UITexture>();
		UITexture second = play.Find(List + "firstListItemTexture(Clone)").GetComponent<UITexture>();
		Assert.True(first.gameObject.activeSelf && second.gameObject.activeSelf);
		Assert.NotNull(first.mainTexture);
		// Two list items are active with different textures; tapping the second opens the store
		// page of one of the two house ads.
		Assert.NotSame(first.mainTexture, second.mainTexture);
		play.Do("tap " + List + "firstListItemTexture(Clone)");
		Assert.Matches("^market://details\\?id=com\\.example\\.house[ab]$", Host.OpenedUrls[Host.OpenedUrls.Count - 1]);
		Assert.Empty(Host.Errors);
	}
}
