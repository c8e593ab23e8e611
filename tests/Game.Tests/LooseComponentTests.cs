// Components that no level holds, each run on an object the test makes, as a scene would hold it:
// made inactive, its fields set, then activated.
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Builds each component on a fresh object with Make. Make creates the object inactive on the UI
/// layer, adds the components, runs setUp to fill their fields, then activates it, so start-up code
/// sees the fields already set. Label adds a positioned GUIText for a component to write into.
/// Button places a GUITexture so a tap at screen pixels hits it. Each test runs frames through Play
/// and reads Play.Screen or the components directly.
/// </summary>
public class LooseComponentTests
{
	static GameObject Make(string name, Action<GameObject> setUp, params Type[] components)
	{
		// The false argument keeps the object inactive until setUp has run.
		GameObject go = Levels.Obj(name, null, 0, 0, 0, Levels.UI, false);
		foreach (Type t in components) go.AddComponent(t);
		setUp(go);
		go.SetActive(true);
		return go;
	}

	static GUIText Label(string name, float x, float y)
	{
		// Label positions are screen fractions, for example 0.5, 0.9 near the top centre.
		GameObject go = Levels.Obj(name, null, x, y);
		return go.AddComponent<GUIText>();
	}

	[Fact]
	public void HUDFPSShowsTheFrameRate()
	{
		Play play = new Play();
		Make("FPS", delegate { }, typeof(GUIText), typeof(HUDFPS));
		play.Do("frames 10");
		// After 10 frames there is no reading yet; by 16 frames it reads 30.00 FPS.
		Assert.DoesNotContain("FPS", play.Screen());
		play.Do("frames 6");
		Assert.Contains("label \"30.00 FPS\"", play.Screen());
	}

	[Fact]
	public void TestInfoTimesTheFightAndTheRodWear()
	{
		Play play = FishingTests.Fishing();
		GUIText time = null, wear = null;
		Make("TestInfo", delegate (GameObject go)
		{
			TestInfo info = go.GetComponent<TestInfo>();
			info.gameState = Play.Find<GameState>();
			info.testFishname = Label("Name", 0.5f, 0.9f);
			info.testCatchtime = time = Label("Time", 0.5f, 0.8f);
			info.testDuration = wear = Label("Wear", 0.5f, 0.7f);
		}, typeof(TestInfo));
		FishingTests.Hooked(play);
		float start = Player.Instance().GetSelectRodData().CurDuration;
		play.Do("frames 2");
		// Three points of duration taken mid-fight must show in the wear label as the total drop
		// since the bite.
		Player.Instance().GetSelectRodData().CurDuration -= 3;
		play.Do("frames 64");
		string screen = play.Screen();
		Assert.Contains("label \"" + GameData.Instance().fishData.fishname + " grade:" + GameData.Instance().fishData.level + "\"", screen);
		// The 66 frames after the bite read as 0:0:2.
		Assert.Contains("label \"0:0:2\"", screen);
		Assert.Equal("reduce duration " + (start - Player.Instance().GetSelectRodData().CurDuration), wear.text);
		play.Do("tilt 0 0 -1");
		for (int i = 0; i < 60 && FishingTests.State == GameState._State.state_Battle; i++) play.Do(FishingTests.Wind(4));
		string caught = time.text;
		play.Do("frames 40");
		// Once the fish is caught, the time label stops changing.
		Assert.Equal(caught, time.text);
	}

	[Fact]
	public void SytemInfoShowsTheDeviceAndStaysAcrossLevels()
	{
		Play play = new Play();
		string[] names = { "Mem", "Video", "Name", "Model", "Size" };
		Make("SytemInfo", delegate (GameObject go)
		{
			SytemInfo info = go.GetComponent<SytemInfo>();
			info.systemMem = Label("Mem", 0.1f, 0.9f);
			info.videoMem = Label("Video", 0.1f, 0.85f);
			info.deviceName = Label("Name", 0.1f, 0.8f);
			info.deviceModel = Label("Model", 0.1f, 0.75f);
			info.screenSize = Label("Size", 0.1f, 0.7f);
			// The labels are parented under the info object so they are carried across the level
			// load with it.
			foreach (string n in names) GameObject.Find(n).transform.parent = go.transform;
		}, typeof(SytemInfo));
		play.Do("frames 2");
		// Loading level 1 checks that the object and its labels are still drawn afterwards.
		Application.LoadLevel(1);
		play.Do("frames 3");
		string screen = play.Screen();
		Assert.Contains("label \"Device Model: " + SystemInfo.deviceModel + "\"", screen);
		// The screen size is the 640x960 used throughout, and video memory reads 0.
		Assert.Contains("label \"Screen: 640x960\"", screen);
		Assert.Contains("label \"Video Memory: 0\"", screen);
	}

	[Fact]
	public void InfoNumberShows7500InBlack()
	{
		Play play = new Play();
		GUIText text = Make("Info", delegate { }, typeof(GUIText), typeof(InfoNumber)).guiText;
		play.Do("frames 1");
		Assert.Contains("label \"7500\"", play.Screen());
		Assert.Equal(Color.black, text.material.color);
	}

	[Fact]
	public void FontSelectPicksTheFontForTheDeviceModel()
	{
		new Play();
		Font small = new Font(), middle = new Font(), large = new Font();
		Material mat = new Material();
		Action<GameObject> fonts = delegate (GameObject go)
		{
			FontSelect f = go.GetComponent<FontSelect>();
			f.fontSmall = small; f.fontMiddle = middle; f.fontLarge = large; f.matMiddle = mat;
		};
		// At 640x960 the middle font and matMiddle are chosen; 320x480 picks the small font with
		// its own material, and 768x1024 picks the large font.
		GUIText phone4 = Make("Text", fonts, typeof(GUIText), typeof(FontSelect)).guiText;
		Assert.Same(middle, phone4.font);
		Assert.Same(mat, phone4.material);
		Screen.width = 320; Screen.height = 480;
		GUIText phone = Make("Text", fonts, typeof(GUIText), typeof(FontSelect)).guiText;
		Screen.width = 768; Screen.height = 1024;
		GUIText pad = Make("Text", fonts, typeof(GUIText), typeof(FontSelect)).guiText;
		// Screen size is shared static state, so it is put back to 640x960 before the asserts.
		Screen.width = 640; Screen.height = 960;
		Assert.Same(small, phone.font);
		Assert.Same(small.material, phone.material);
		Assert.Same(large, pad.font);
	}

	[Fact]
	public void TextSpriteSelectorSetsTheFontForTheLanguage()
	{
		new Play();
		// Index 0 is used for English and index 1 for Korean, chosen from
		// Application.systemLanguage when the object activates.
		TextAsset[] fonts = { new TextAsset("English", ""), new TextAsset("Korean", "") };
		Material[] mats = { new Material(), new Material() };
		Action<GameObject> setUp = delegate (GameObject go)
		{
			go.GetComponent<SpriteText>().SetColor(Color.red);
			go.GetComponent<TextSpriteSelector>().fontText = fonts;
			go.GetComponent<TextSpriteSelector>().fontMaterial = mats;
		};
		SpriteText english = Make("Text", setUp, typeof(SpriteText), typeof(TextSpriteSelector)).GetComponent<SpriteText>();
		Application.systemLanguage = SystemLanguage.Korean;
		try
		{
			SpriteText korean = Make("Text", setUp, typeof(SpriteText), typeof(TextSpriteSelector)).GetComponent<SpriteText>();
			Assert.Same(fonts[1], korean.font);
			Assert.Same(mats[1], korean.fontMaterial);
			// The colour set before activation survives the font change.
			Assert.Equal(Color.red, korean.color);
		}
		finally { Application.systemLanguage = SystemLanguage.English; }
		// The object made before the switch keeps the English font.
		Assert.Same(fonts[0], english.font);
	}

	[Fact]
	public void SelectUIShowsAndHidesItsBackdropWithTheMapSelectPopup()
	{
		Play play = new Play();
		UIMapSelectPopup popup = null;
		Make("MapSelectPopup", delegate (GameObject go)
		{
			popup = go.GetComponent<UIMapSelectPopup>();
			popup.spriteMan = Levels.Sprites("PopupSprites", go.transform, Levels.UI);
		}, typeof(UIMapSelectPopup));
		SelectUIControl select = Make("SelectBack", delegate (GameObject go)
		{
			go.GetComponent<SelectUIControl>().popupUI = popup;
		}, typeof(Renderer), typeof(SelectUIControl)).GetComponent<SelectUIControl>();
		play.Do("frames 1");
		// Before ShowSelectUI, neither the backdrop nor the popup's UI_ sprites are drawn.
		Assert.DoesNotContain("UI_", play.Screen());
		Assert.DoesNotContain("SelectBack", play.Screen());
		select.ShowSelectUI();
		play.Do("frames 1");
		string screen = play.Screen();
		Assert.Contains("image SelectBack", screen);
		foreach (string s in new[] { "UI_Button01 at 140,60", "UI_Button02 at 500,60", "UI_Icon01", "UI_Icon02", "UI_Next at 590,480", "UI_Prev at 40,480" })
			Assert.Contains("sprite " + s, screen);
		select.HideSelectUI();
		play.Do("frames 1");
		Assert.DoesNotContain("UI_", play.Screen());
		Assert.DoesNotContain("SelectBack", play.Screen());
	}

	[Fact]
	public void UILevelIconShowsTheLevelIcon()
	{
		Play play = new Play();
		Make("LevelIcon", delegate (GameObject go)
		{
			// The icon's sprite manager sits on a child object on the UI layer.
			LinkedSpriteManager man = Levels.Obj("Icons", go.transform, 0, 0, 0, Levels.UI).AddComponent<LinkedSpriteManager>();
			go.GetComponent<UI_LevelIcon>().spriteMan = man;
		}, typeof(UI_LevelIcon));
		play.Do("frames 1");
		Assert.Contains("sprite PlayerLevelIcon at 320,480", play.Screen());
	}

	/// <summary>A GUITexture button 80 pixels square centred on screen pixel (x, y).</summary>
	static void Button(GameObject go, float x, float y)
	{
		// The position is a screen fraction and the scale is zero, so the inset alone sets the hit
		// area, 40 pixels each way from (x, y).
		go.transform.position = new Vector3(x / Screen.width, y / Screen.height, 0);
		go.transform.localScale = Vector3.zero;
		go.GetComponent<GUITexture>().pixelInset = new Rect(-40, -40, 80, 80);
	}

	[Fact]
	public void InventoryButtonsTapOpensTheMenuButtonsOnTheMapOnly()
	{
		Play play = new Play();
		UIMenuButton menu = Levels.Add<UIMenuButton>("MenuButton", null, 0, 0, 0, Levels.UI);
		menu.spriteMan = Levels.Sprites("MenuSprites", menu.transform, Levels.UI);
		Make("Inventory", delegate (GameObject go)
		{
			Button(go, 60, 650);
			go.GetComponent<InventoryButton>().menuButton = menu;
		}, typeof(GUITexture), typeof(InventoryButton));
		// With the UI status a tap on the button does nothing; with idle status a tap at 200 650,
		// off the button, does nothing, and a tap on it lays out the rows from 730 down to 280.
		GlobalData.Instance().GameStatus = GameStatusDefine.eGameUI;
		play.Do("tap 60 650", "frames 45");
		Assert.DoesNotContain("button0", play.Screen());
		GlobalData.Instance().GameStatus = GameStatusDefine.eGameIdlle;
		play.Do("tap 200 650", "frames 30");
		Assert.DoesNotContain("button0", play.Screen());
		play.Do("tap 60 650", "frames 45");
		Assert.Contains("sprite button0 at 320,730", play.Screen());
		Assert.Contains("sprite button3 at 320,280", play.Screen());
	}

	[Fact]
	public void MenuBacksTapHidesTheFrameOverTheMapAndFromFishingLoadsTheMap()
	{
		// Title, map, the panel at 550 280, its second row, then the No answer; the map image is
		// hidden under the frame.
		Play play = new Play().Do("tap 320 450", "frames 40", "tap 550 280", "frames 45", "tap 320 580", "frames 60", "tap 450 80", "frames 5");
		Assert.DoesNotContain("image Map", play.Screen());
		Action<GameObject> setUp = delegate (GameObject go)
		{
			Button(go, 40, 850);
			go.GetComponent<MenuBack>().mainObject = UIFrameProcess.Instance();
		};
		Make("MenuBack", setUp, typeof(GUITexture), typeof(MenuBack));
		// Over the map, MenuBack hides the frame and returns the status to idle.
		play.Do("tap 40 850", "frames 60");
		string screen = play.Screen();
		Assert.DoesNotContain("FrameBack", screen);
		Assert.Contains("image Map", screen);
		Assert.Equal(GameStatusDefine.eGameIdlle, GlobalData.Instance().GameStatus);
		MapSelectManager map = Play.Find<MapSelectManager>();
		// The save is deleted so that its reappearance shows that going back from the boat status
		// saved.
		System.IO.File.Delete(System.IO.Path.Combine(play.DataPath, "data"));
		GlobalData.Instance().GameStatus = GameStatusDefine.eGameBoat;
		play.Do("tap 40 850", "frames 40");
		// A different MapSelectManager shows that level 2 was loaded again.
		Assert.NotSame(map, Play.Find<MapSelectManager>());
		Assert.Equal(2, Application.loadedLevel);
		Assert.True(System.IO.File.Exists(System.IO.Path.Combine(play.DataPath, "data")));
	}
}
