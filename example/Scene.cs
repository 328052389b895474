// The start's scene: the root objects Unity would load, each with the game's own components, created in an
// order in which every Start finds the singletons it reads. What a scene would hold beyond that (sprites, labels,
// prefabs) the engine stand-in fills with blank placeholders.
using System;
using UnityEngine;
using UnityHost;

public static class Scene
{
	// Root objects in Start order; a path under a root names a scene object (a button) the player can tap.
	static readonly (string path, Type component)[] Layout =
	{
		("MyUIRoot", typeof(MyUIRoot)),
		("GameEngine", typeof(GameEngine)),
		("MessageWindow", typeof(MessageWindow)),
		("MusicManager", typeof(MusicManager)),
		("GameTopBannerView", typeof(GameTopBannerView)),
		("GameTopBannerView/GameScore", typeof(GameScore)),
		("GameBottomBannerView", typeof(GameBottomBannerView)),
		("GameBottomBannerView/prop1Script", typeof(BoosterItemScript)),
		("GameBottomBannerView/prop2Script", typeof(BoosterItemScript)),
		("GameBottomBannerView/prop3Script", typeof(BoosterItemScript)),
		("GameBottomBannerView/prop4Script", typeof(BoosterItemScript)),
		("GameBottomBannerView/BombButton", typeof(BombButton)),
		("GameClock", typeof(GameClock)),
		("GameHint", typeof(GameHint)),
		("AdBannerManager", typeof(AdBannerManager)),
		("RewardAdManager", typeof(RewardAdManager)),
		("DataServerManager", typeof(DataServerManager)),
		("UserRewardManager", typeof(UserRewardManager)),
		("ShareManager", typeof(ShareManager)),
		("HouseAdManager", typeof(HouseAdManager)),
		("MapCloudManager", typeof(MapCloudManager)),
		("ChuiScript", typeof(ChuiScript)),
		("FacebookLeaderboardPannel", typeof(FacebookLeaderboardPannel)),
		("FacebookPlayer", typeof(FacebookPlayer)),
		("MainView", typeof(MainView)),
		("MainView/stageViewObj/PlayGameButton", typeof(PlayGameButton)),
		("MainView/stageViewObj/StageDescribeCloseButton", typeof(StageDescribeCloseButton)),
		("MainView/stageViewObj/StageDescPanel", typeof(StageDescPanel)),
		("MainView/stageViewObj/StageTargetObj", typeof(StageTargetObj)),
		("MainView/topObjs/PurchaseCoinsButton", typeof(PurchaseCoinsButton)),
		("MainView/bottomObjs/ShopViewButton", typeof(ShopViewButton)),
		("MainView/bottomObjs/MoreAppButton", typeof(MoreAppButton)),
		("MainView/bottomObjs/AboutButton", typeof(AboutButton)),
		("MainView/bottomObjs/FacebookButton", typeof(FacebookButton)),
		("MainView/bottomObjs/ObtainCornsButton", typeof(ObtainCornsButton)),
		("MainView/bottomObjs/VideoAdsCoinsBonusButton", typeof(VideoAdsCoinsBonusButton)),
		("MainView/bottomObjs/VideoAdsLifeBonusButton", typeof(VideoAdsLifeBonusButton)),
		("MainView/bottomObjs/ShareButton", typeof(ShareButtonClickScript)),
		("MainView/bottomObjs/PurchaseVIPButton", typeof(PurchaseVIPButton)),
		("MainView/bottomObjs/MusicButton", typeof(MuteButtonClick)),
		("MainView/bottomObjs/SoundButton", typeof(MuteButtonClick)),
		("GameView", typeof(GameView)),
		("UIManager", typeof(UIManager)),
	};

	// Builds the scene; the first frame then runs every Start.
	public static void Build()
	{
		foreach (var (path, component) in Layout)
		{
			GameObject go = Host.FindPath(path);
			if (go == null)
			{
				int cut = path.LastIndexOf('/');
				go = Host.CreateRoot(path.Substring(cut + 1), true);
				if (cut >= 0)
				{
					go.transform.parent = Parent(path.Substring(0, cut)).transform;
				}
			}
			go.AddComponent(component);
			if (path == "MyUIRoot")
			{
				BuildMap();
			}
		}
		Host.FindPath("MainView/bottomObjs/MusicButton").GetComponent<MuteButtonClick>()._forMusic = true;
		GameBottomBannerView boosters = Host.FindPath("GameBottomBannerView").GetComponent<GameBottomBannerView>();
		boosters.prop1Script = Slot(1);
		boosters.prop2Script = Slot(2);
		boosters.prop3Script = Slot(3);
		boosters.prop4Script = Slot(4);
		UIManager ui = Host.FindPath("UIManager").GetComponent<UIManager>();
		ui.mapPanelViewObj = Host.FindPath("MapPanel");
		MainView main = Host.FindPath("MainView").GetComponent<MainView>();
		main.stageViewObj = Host.FindPath("MainView/stageViewObj");
		main.topObjs = Host.FindPath("MainView/topObjs");
		main.bottomObjs = Host.FindPath("MainView/bottomObjs");
		// the drill's and the +time booster's prefabs, each with its script
		boosters.zuanPropBulletPrefab = Host.CreateTemplate("zuanPropBulletPrefab");
		boosters.zuanPropBulletPrefab.AddComponent<ZuanPropBulletScript>();
		boosters.timePropBulletPrefab = Host.CreateTemplate("timePropBulletPrefab");
		boosters.timePropBulletPrefab.AddComponent<TimePropBulletScript>();
	}

	// the bottom banner's booster slot N, numbered as the scene numbers it
	static BoosterItemScript Slot(int index)
	{
		BoosterItemScript slot = Host.FindPath("GameBottomBannerView/prop" + index + "Script").GetComponent<BoosterItemScript>();
		slot.__index = index;
		return slot;
	}

	static GameObject Parent(string path)
	{
		GameObject go = Host.FindPath(path);
		if (go != null)
		{
			return go;
		}
		int cut = path.LastIndexOf('/');
		go = Host.CreateRoot(path.Substring(cut + 1), true);
		go.transform.parent = Parent(path.Substring(0, cut)).transform;
		return go;
	}

	// MapPanel/AAATempO/chapterN/StageM with its label and background, the chapter's sprites and the player marker.
	static void BuildMap()
	{
		GameObject map = Host.CreateRoot("MapPanel", true);
		GameObject temp = Child(map, "AAATempO");
		for (int c = 1; c <= MapPanel.CHAPTER_NUM; c++)
		{
			GameObject chapter = Child(temp, "chapter" + c);
			Child(chapter, "mapSec").AddComponent<UISprite>();
			chapter.transform.Find("mapSec").gameObject.AddComponent<MapSecScript>();
			Child(chapter, "mapBorder").AddComponent<UISprite>();
			for (int s = 1; s <= MapPanel.LEVEL_PER_CHAPTER && (c - 1) * MapPanel.LEVEL_PER_CHAPTER + s <= MapPanel.STAGE_NUM; s++)
			{
				GameObject stage = Child(chapter, "Stage" + s);
				Child(stage, "stageLabel").AddComponent<UILabel>();
				Child(stage, "stageBg").AddComponent<UISprite>();
				stage.AddComponent<StageClickScript>();
			}
		}
		Child(temp, "Player-Obj");
		map.AddComponent<UIPanel>();
		map.AddComponent<MapPanel>();
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}
}
