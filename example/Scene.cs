// The start's scene: the root objects Unity would load, each with the game's own components, created in an
// order in which every Start finds the singletons it reads, and the buttons the window prefabs hold. What a scene
// or a prefab would hold beyond that (sprites, labels, art) the engine stand-in fills with blank placeholders.
using System;
using System.Reflection;
using UnityEngine;
using UnityHost;

/// <summary>
/// Build is the only entry point. It makes the objects and components from Layout, then assigns by
/// hand the fields that a saved scene would carry: the booster slots, UIManager's views, the map,
/// the window templates, the Nested chains and the booster templates. A field set here must exist
/// before the first frame, because Start runs only then.
/// </summary>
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
		("MainView/topObjs/CornsLabel", typeof(CornsLabel)),
		("MainView/bottomObjs/ShopViewButton", typeof(ShopViewButton)),
		("MainView/bottomObjs/MoreAppButton", typeof(MoreAppButton)),
		("MainView/bottomObjs/AboutButton", typeof(AboutButton)),
		("MainView/bottomObjs/FacebookButton", typeof(FacebookButton)),
		("MainView/bottomObjs/ObtainCornsButton", typeof(ObtainCornsButton)),
		("MainView/bottomObjs/VideoAdsCoinsBonusButton", typeof(VideoAdsCoinsBonusButton)),
		("MainView/bottomObjs/VideoAdsLifeBonusButton", typeof(VideoAdsLifeBonusButton)),
		("MainView/bottomObjs/ShareButton", typeof(ShareButtonClickScript)),
		("MainView/bottomObjs/MusicButton", typeof(MuteButtonClick)),
		("MainView/bottomObjs/SoundButton", typeof(MuteButtonClick)),
		("GameView", typeof(GameView)),
		("MainMenuView/ContinueGameButton", typeof(ContinueGameButton)),
		("MainMenuView/FreeContinueIconObj", typeof(FreeContinueIconObj)),
		("AboutView/AboutBackButton", typeof(AboutBackButton)),
		("MoreAppsView/HouseAdList", typeof(HouseAdList)),
		("MoreAppsView/HouseAdList/firstListItemSprite", typeof(HouseAdListDefaultSpriteItem)),
		("MoreAppsView/HouseAdList/firstListItemTexture", typeof(HouseAdListItem)),
		("UIManager", typeof(UIManager)),
	};

	// Scene fields that the prefab holds one inside another: under the component at PATH, each field of FIELDS in
	// the object of the field before it (the one the code shows or hides), named after it.
	static readonly (string path, string fields)[] Nested =
	{
		("MainMenuView/FreeContinueIconObj", "_timeObj/_timeLabel"),
		("MainView/stageViewObj/StageTargetObj", "targetScoreObj/_scoreLabel"),
		("MainView/stageViewObj/StageTargetObj", "targetGatherObj/_gatherObj1/_gatherSprite1"),
		("MainView/stageViewObj/StageTargetObj", "targetGatherObj/_gatherObj1/_gatherLabel1"),
		("MainView/stageViewObj/StageTargetObj", "targetGatherObj/_gatherObj2/_gatherSprite2"),
		("MainView/stageViewObj/StageTargetObj", "targetGatherObj/_gatherObj2/_gatherLabel2"),
		("MainView/stageViewObj/StageTargetObj", "targetGatherObj/_gatherObj3/_gatherSprite3"),
		("MainView/stageViewObj/StageTargetObj", "targetGatherObj/_gatherObj3/_gatherLabel3"),
		("MainView/stageViewObj/StageTargetObj", "targetGatherObj/_gatherObj4/_gatherSprite4"),
		("MainView/stageViewObj/StageTargetObj", "targetGatherObj/_gatherObj4/_gatherLabel4"),
	};

	// The window prefabs that MessageWindow instantiates (named after its fields), with the buttons each holds.
	static readonly (string prefab, string path, Type component)[] Windows =
	{
		("pauseWindowPrefab", "PauseResumeButton", typeof(PauseResumeButton)),
		("pauseWindowPrefab", "PauseRestartButton", typeof(PauseRestartButton)),
		("pauseWindowPrefab", "PauseBackButton", typeof(PauseBackButton)),
		("messageWindowPrefab", "MessageOKButton", typeof(MessageOKButton)),
		("messageWindowPrefab", "MessageNOButton", typeof(MessageNOButton)),
		("warningWindowPrefab", "MessageOKButton", typeof(MessageOKButton)),
		("stageFailedWindowPrefab", "VideoAdsStageBonusButton", typeof(VideoAdsStageBonusButton)),
		("stageFailedWindowPrefab", "ContinueBackButton", typeof(ContinueBackButton)),
		("stageFailedWindowPrefab", "PauseRestartButton", typeof(PauseRestartButton)),
		("reviewWindowPrefab", "ReviewWindowOKButton", typeof(ReviewWindowOKButton)),
		("reviewWindowPrefab", "ReviewWindowLaterButton", typeof(ReviewWindowLaterButton)),
		("reviewWindowPrefab", "ReviewWindowNeverButton", typeof(ReviewWindowNeverButton)),
		("vipWindowPrefab", "PurchaseVIPButton", typeof(PurchaseVIPButton)),
		("vipWindowPrefab", "PurchaseVIPCloseButton", typeof(PurchaseVIPCloseButton)),
		("goldCornsPurchaseWindowPrefab", "", typeof(StoreWindow)),
		("goldCornsPurchaseWindowPrefab", "PurchaseCloseButton", typeof(PurchaseCloseButton)),
		("facebookWindowPrefab", "FacebookConnectButton", typeof(FacebookConnectButton)),
		("facebookWindowPrefab", "FacebookCloseButton", typeof(FacebookCloseButton)),
		("houseAdWindowPrefab", "HouseAdWindowCloseButton", typeof(HouseAdWindowCloseButton)),
		("packageWindowPrefab", "PackageWindowCloseButton", typeof(PackageWindowCloseButton)),
	};

	// Builds the scene; the first frame then runs every Start.
	public static void Build()
	{
		foreach (var (path, component) in Layout)
		{
			// At reuses a root or placeholder that an earlier entry made. So "MainView/..."
			// entries all land under one MainView, and MainMenuView, which has no entry of its
			// own, is made by its first child's path.
			GameObject go = At(path);
			go.AddComponent(component);
			// The map is built as soon as MyUIRoot has its component. MapPanel then exists as a
			// root ahead of GameEngine and every later root, and the UIManager and MapPanel
			// lookups below can find it.
			if (path == "MyUIRoot")
			{
				BuildMap();
			}
		}
		// The music and sound buttons both carry MuteButtonClick; only the music one is switched
		// to music, and the sound one keeps the field's default.
		Host.FindPath("MainView/bottomObjs/MusicButton").GetComponent<MuteButtonClick>()._forMusic = true;
		GameBottomBannerView boosters = Host.FindPath("GameBottomBannerView").GetComponent<GameBottomBannerView>();
		// Slot fetches the BoosterItemScript that Layout put on propNScript and stamps it with N,
		// so prop1 to prop4 get indices 1 to 4.
		boosters.prop1Script = Slot(1);
		boosters.prop2Script = Slot(2);
		boosters.prop3Script = Slot(3);
		boosters.prop4Script = Slot(4);
		// bombButton takes the button's GameObject, not its BombButton component.
		Host.FindPath("GameEngine").GetComponent<GameEngine>().bombButton = Host.FindPath("GameBottomBannerView/BombButton");
		UIManager ui = Host.FindPath("UIManager").GetComponent<UIManager>();
		ui.mapPanelViewObj = Host.FindPath("MapPanel");
		ui.mainMenuViewObj = Host.FindPath("MainMenuView");
		ui.aboutViewObj = Host.FindPath("AboutView");
		ui.moreAppsViewObj = Host.FindPath("MoreAppsView");
		HouseAdList ads = Host.FindPath("MoreAppsView/HouseAdList").GetComponent<HouseAdList>();
		// These placeholders already hold the HouseAdList item scripts from Layout; they also get
		// the UISprite and UITexture that the list fields point at.
		ads.firstListItemSprite = Host.FindPath("MoreAppsView/HouseAdList/firstListItemSprite").AddComponent<UISprite>();
		ads.firstListItemTexture = Host.FindPath("MoreAppsView/HouseAdList/firstListItemTexture").AddComponent<UITexture>();
		ads.houseAdDefaultSpriteName = new[] { "HouseAdDefault1", "HouseAdDefault2" };
		// AAATempO is the content wrapper BuildMap made under MapPanel; the MapPanel component was
		// also added there.
		Host.FindPath("MapPanel").GetComponent<MapPanel>().contentWrapperObj = Host.FindPath("MapPanel/AAATempO");
		// This runs after Layout because it needs the MessageWindow component on its root.
		BuildWindows(Host.FindPath("MessageWindow").GetComponent<MessageWindow>());
		foreach (var (path, fields) in Nested)
		{
			GameObject go = Host.FindPath(path);
			// The owner is the component that the first Layout entry with the same path added, so
			// a Nested path must appear in Layout.
			Component owner = go.GetComponent(Array.Find(Layout, l => l.path == path).component);
			string place = "";
			foreach (string name in fields.Split('/'))
			{
				place += "/" + name;
				// GetField with a bare name finds only public fields, so each name in a chain must
				// be a public field of the owner type. For
				// "targetGatherObj/_gatherObj1/_gatherSprite1", place grows to "/targetGatherObj",
				// then "/targetGatherObj/_gatherObj1", then the full chain. GameObject fields get
				// the node itself; other fields get that node's component of the field's type.
				// Entries sharing a prefix reuse the node Node already made.
				FieldInfo field = owner.GetType().GetField(name);
				field.SetValue(owner, field.FieldType == typeof(GameObject) ? Node(go, place) : Node(go, place).GetComponent(field.FieldType));
			}
		}
		// MainView's three groups are the placeholders Layout made on the way to its buttons.
		MainView main = Host.FindPath("MainView").GetComponent<MainView>();
		main.stageViewObj = Host.FindPath("MainView/stageViewObj");
		main.topObjs = Host.FindPath("MainView/topObjs");
		main.bottomObjs = Host.FindPath("MainView/bottomObjs");
		// the drill's and the +time booster's prefabs, each with its script
		boosters.zuanPropBulletPrefab = Host.CreateTemplate("zuanPropBulletPrefab");
		// The script sits on the template itself, so each copy made from it carries one.
		boosters.zuanPropBulletPrefab.AddComponent<ZuanPropBulletScript>();
		boosters.timePropBulletPrefab = Host.CreateTemplate("timePropBulletPrefab");
		boosters.timePropBulletPrefab.AddComponent<TimePropBulletScript>();
	}

	static void BuildWindows(MessageWindow messages)
	{
		foreach (var (prefab, path, component) in Windows)
		{
			FieldInfo field = typeof(MessageWindow).GetField(prefab);
			// A field that already holds a template is reused, so all buttons listed for one
			// prefab go into one template. The same button name under two prefabs, such as
			// MessageOKButton, gets one object in each.
			GameObject window = (GameObject)field.GetValue(messages) ?? Host.CreateTemplate(prefab);
			field.SetValue(messages, window);
			// An empty path makes Node return the window itself, so StoreWindow sits on the store
			// template's root.
			Node(window, path).AddComponent(component);
		}
		// This template exists because Windows lists goldCornsPurchaseWindowPrefab.
		GameObject store = messages.goldCornsPurchaseWindowPrefab;
		StoreWindow tabs = store.GetComponent<StoreWindow>();
		tabs.coinsTabObj = Node(store, "coinsTabObj");
		tabs.boostersTabObj = Node(store, "boostersTabObj");
		foreach (PurchaseIAP.PurchaseType type in Enum.GetValues(typeof(PurchaseIAP.PurchaseType)))
		{
			// Each purchase type gets one child under coinsTabObj, named by the enum value's name,
			// with its PurchaseIAP set to that value.
			Node(store, "coinsTabObj/" + type).AddComponent<PurchaseIAP>()._purchaseType = type;
		}
		for (int b = 1; b <= 4; b++)
		{
			// booster1 to booster4 each get a PurchaseBoosterItemScript child with bIndex 1 to 4,
			// numbered like the banner slots.
			Node(store, "boostersTabObj/booster" + b + "/PurchaseBoosterItemScript").AddComponent<PurchaseBoosterItemScript>().bIndex = b;
		}
	}

	// the placeholder child at PATH under an object (a window, a root), made along the way where missing ("" is the object)
	static GameObject Node(GameObject under, string path)
	{
		GameObject go = under;
		// Empty segments are dropped, so a leading "/" (as Build's place has) or an empty path is
		// harmless; an empty path returns under itself.
		foreach (string name in path.Split('/', StringSplitOptions.RemoveEmptyEntries))
		{
			Transform child = null;
			// The loop stops at the first child with the name, so with duplicate names the first
			// one wins.
			for (int i = 0; i < go.transform.childCount && child == null; i++)
			{
				// A mismatch leaves child null, which keeps the scan going.
				child = go.transform.GetChild(i).name == name ? go.transform.GetChild(i) : null;
			}
			if (child == null)
			{
				// A missing segment becomes a new placeholder moved under the current node. The
				// rest of the path is then made inside it.
				child = Host.CreateRoot(name, true).transform;
				child.parent = go.transform;
			}
			go = child.gameObject;
		}
		return go;
	}

	// the bottom banner's booster slot N, numbered as the scene numbers it
	static BoosterItemScript Slot(int index)
	{
		// This relies on Layout having already made propNScript with its BoosterItemScript.
		BoosterItemScript slot = Host.FindPath("GameBottomBannerView/prop" + index + "Script").GetComponent<BoosterItemScript>();
		slot.__index = index;
		return slot;
	}

	// the scene object at PATH, its root and the placeholders on the way made where missing
	static GameObject At(string path)
	{
		int cut = path.IndexOf('/');
		string root = cut < 0 ? path : path.Substring(0, cut);
		// For "MainView/stageViewObj/PlayGameButton", cut is 8, the root is "MainView" and Node
		// walks "stageViewObj/PlayGameButton". Without a slash, Node gets "" and the root itself
		// is returned.
		return Node(Host.FindPath(root) ?? Host.CreateRoot(root, true), cut < 0 ? "" : path.Substring(cut + 1));
	}

	// MapPanel/AAATempO/chapterN/StageM with its label and background, the chapter's sprites and the player marker.
	static void BuildMap()
	{
		GameObject map = Host.CreateRoot("MapPanel", true);
		GameObject temp = Child(map, "AAATempO");
		// Chapters are numbered from 1, so chapterN and StageM names match the numbers the map is
		// searched by.
		for (int c = 1; c <= MapPanel.CHAPTER_NUM; c++)
		{
			GameObject chapter = Child(temp, "chapter" + c);
			Child(chapter, "mapSec").AddComponent<UISprite>();
			// Find returns the mapSec just made, so its sprite and MapSecScript share one object.
			chapter.transform.Find("mapSec").gameObject.AddComponent<MapSecScript>();
			Child(chapter, "mapBorder").AddComponent<UISprite>();
			// The last chapter stops at STAGE_NUM. With, say, LEVEL_PER_CHAPTER 20 and STAGE_NUM
			// 50, chapter 3 starts at stage 41 and gets Stage1 to Stage10.
			for (int s = 1; s <= MapPanel.LEVEL_PER_CHAPTER && (c - 1) * MapPanel.LEVEL_PER_CHAPTER + s <= MapPanel.STAGE_NUM; s++)
			{
				GameObject stage = Child(chapter, "Stage" + s);
				Child(stage, "stageLabel").AddComponent<UILabel>();
				Child(stage, "stageBg").AddComponent<UISprite>();
				stage.AddComponent<StageClickScript>();
			}
		}
		Child(temp, "Player-Obj");
		// The panel components go on after all children exist. Their Start still waits for the
		// first frame.
		map.AddComponent<UIPanel>();
		map.AddComponent<MapPanel>();
	}

	static GameObject Child(GameObject parent, string name)
	{
		// Unlike Node, Child never looks for an existing child; calling BuildMap twice would make
		// a second map.
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}
}
