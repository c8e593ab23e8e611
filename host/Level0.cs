// Level 0, the first scene the engine starts: the kept roots (global data, save files, texts,
// tutorial, player, catalogues, ads, billing, game center) and the menu frames' process. GlobalData
// boots and loads level 1.
using System.IO;
using UnityEngine;

public static partial class Levels
{
	// Layers the cameras render: 8 the menus, 9 the frame's objects, 11 the popups, 12 the frame's
	// marks over its objects (price, rank, equipped).
	public const int UI = GlobalData.Layer.UI, Objects = 9, Popup = 11, Marks = 12;

	static void Level0()
	{
		// The popup prefab is made before anything that holds it. The name it is registered under
		// is the one Level 2 and Level 3 later pass to Resources.Load, and this same object goes
		// to the tutorial, the frame process and its menus.
		GameObject popup = PopupPrefab();
		Engine.RegisterPrefab("UI_PopupManager", popup);

		GameObject root = Obj("GlobalData");
		GlobalData global = root.AddComponent<GlobalData>();
		global.fileIO = root.AddComponent<FileIO>();
		global.textSetup = root.AddComponent<TextSetup>();
		global.textSetup.textList = Texts();
		// Only the English list is filled; the Korean one is an empty array, not null.
		global.textSetup.textListKR = new TextAsset[0];
		root.AddComponent<AudioSource>();
		root.AddComponent<AddMobManager>();
		root.AddComponent<BillingManager>();
		root.AddComponent<GameCenter>();
		global.logo = Image("Logo", root.transform, 0, 0);

		// This must run before the Player and FrameProcess steps below, since both copy the six
		// ObjectSetup references that this call stores on global.
		Catalogues(global, root.transform);

		GameObject tutorialRoot = Obj("Tutorial", root.transform);
		TutorialManager tutorial = Add<TutorialManager>("TutorialManager", tutorialRoot.transform, 0, 0, 0, UI);
		tutorial.spriteMan = Sprites("TutorialSprites", tutorial.transform, UI);
		tutorial.spriteDevice = Sprites("TutorialDevice", tutorial.transform, UI);
		tutorial.tutorialMat = Mats("Tutorial", 2);
		tutorial.popupPrefab = popup;
		global.tutorial = tutorial;

		Player player = Add<Player>("Player", root.transform);
		// Player gets the same ObjectSetup instances as GlobalData, so both read one set of
		// catalogue prefabs.
		player.rodObjects = global.rodObject;
		player.lineObjects = global.lineObject;
		player.lureObjects = global.lureObject;
		player.fishObjects = global.fishObject;
		player.itemObjects = global.itemObject;
		player.questObjects = global.questObject;

		FrameProcess(global, popup);
	}

	/// <summary>UIFrameProcess and the frames it shows over the title, the map and the fishing spot.</summary>
	static void FrameProcess(GlobalData global, GameObject popup)
	{
		GameObject go = Obj("UIFrameProcess");
		// It is tagged TouchObject like the other input-taking roots built in these levels.
		go.tag = "TouchObject";
		go.AddComponent<AudioSource>();
		UIFrameProcess frames = go.AddComponent<UIFrameProcess>();
		Transform t = go.transform;
		frames.rodObject = global.rodObject;
		frames.lineObject = global.lineObject;
		frames.itemObject = global.itemObject;
		frames.popupPrefab = popup;
		frames.soundEffect = Clips("FrameSound", 9);
		// Each camera's culling mask is one layer bit: 1 << 8 = 256 for the menus, 1 << 12 = 4096
		// for the marks, 1 << 9 = 512 for the frame's objects. GameHost.Seen tests the same bit,
		// so an object is listed only while an enabled camera covers its layer.
		frames.mainCamera = Cam("FrameCamera", t, 1 << UI).gameObject;
		frames.upCamera = Cam("FrameUpCamera", t, 1 << Marks).gameObject;
		frames.objectCamera = Cam("FrameObjectCamera", t, 1 << Objects).gameObject;
		frames.frameRoot = Obj("FrameRoot", t, 0, 0, 0, UI);
		// It sits at y -60, the same height as the carousel slots that Slots builds.
		frames.objRoot = Obj("ObjectRoot", t, 0, -60, 0, Objects).transform;
		frames.rodPos = Slots("RodPos", t);
		frames.linePos = Slots("LinePos", t);
		frames.lurePos = Slots("LurePos", t);
		frames.itemPos = Slots("ItemPos", t);

		// z 10 puts the back plane behind the frame's other UI objects, which sit at z 0.
		GameObject back = Obj("BackPlane", t, 0, 0, 10, UI);
		back.AddComponent<Renderer>();
		frames.backPlane = back.AddComponent<BackPlaneControl>();
		ItemNameManager names = Add<ItemNameManager>("ItemName", t, 32, 295, 0, UI);
		names.rodName = NameLabels<RodData>(global.rodObject, names.transform);
		names.lineName = NameLabels<LineData>(global.lineObject, names.transform);
		names.lureName = NameLabels<LureData>(global.lureObject, names.transform);
		// Item labels run past the catalogue. With N rows in items.csv, indices 0 to N-1 name
		// catalogue items and N to N+4 are these five extras, in this order.
		names.itemName = NameLabels<ItemData>(global.itemObject, names.transform, "Fish Tank Lv2", "Fish Tank Lv3", "Fish Tank Lv4", "Fish Tank Lv5", "All-Spot Ticket");
		frames.itemName = names;

		UIFrameObject frame = Add<UIFrameObject>("FrameObject", t, 0, 0, 0, UI);
		frame.spriteMan = Sprites("FrameSprites", frame.transform, UI);
		frame.spriteManICon = Sprites("FrameIcons", frame.transform, UI);
		frame.spriteManDigit = Sprites("FrameDigits", frame.transform, UI);
		frame.frameRoot = Obj("FrameObjectRoot", frame.transform, 0, 0, 0, UI);
		frame.disable = Obj("Disable", frame.transform, 0, 0, 0, UI);
		frame.disable.AddComponent<Renderer>();
		frame.reduce = Obj("Reduce", frame.transform, 0, 0, 0, UI);
		frame.reduce.AddComponent<Renderer>();
		frame.spInfoText01 = Text("InfoText01", frame.transform, 0, -240, UI);
		frame.spInfoText02 = Text("InfoText02", frame.transform, 0, -280, UI);
		frame.spInfoText = Text("InfoText", frame.transform, 0, -200, UI);
		frame.spCoins = Text("Coins", frame.transform, -150, 380, UI);
		frame.spBucks = Text("Bucks", frame.transform, 150, 380, UI);
		frames.frameObject = frame;

		UI_FrameStatOption stat = Add<UI_FrameStatOption>("FrameStatOption", t, 0, 0, 0, UI);
		stat.gameObject.tag = "TouchObject";
		stat.spriteMan = Sprites("StatSprites", stat.transform, UI);
		stat.levelIconMan = Sprites("LevelIcons", stat.transform, UI);
		stat.guiSkin = new GUISkin();
		stat.uiReel = Image("UIReel", stat.transform, 0, 0);
		stat.popupPrefab = popup;
		stat.spPlayerName = Text("PlayerName", stat.transform, 0, 185, UI);
		stat.spCoins = Text("Coins", stat.transform, 0, 100, UI);
		stat.spBucks = Text("Bucks", stat.transform, 0, 60, UI);
		stat.spStrength = Text("Strength", stat.transform, 0, 0, UI);
		stat.spDuration = Text("Duration", stat.transform, 0, -40, UI);
		stat.spTension = Text("Tension", stat.transform, 0, -80, UI);
		stat.spDistance = Text("Distance", stat.transform, 0, -120, UI);
		stat.spExpPoint = Text("ExpPoint", stat.transform, 0, 140, UI);
		frames.frameStatOption = stat;

		// Kept inactive (and off screen, right) until the harbor's fish sales opens it.
		GameObject salesObj = Obj("SalesManager", t, 750, 0, 0, UI, false);
		salesObj.tag = "TouchObject";
		UISalesManager sales = salesObj.AddComponent<UISalesManager>();
		sales.spriteMan = Sprites("SalesSprites", salesObj.transform, UI);
		sales.spFishCount = Text("SalesFishCount", salesObj.transform, 0, 120, UI);
		sales.spPrice = Text("SalesPrice", salesObj.transform, 0, 40, UI);
		sales.spCoins = Text("SalesCoins", salesObj.transform, 0, -40, UI);
		frames.frameSalesFish = sales;

		UIBucksShop shop = Add<UIBucksShop>("BucksShop", t, 0, 0, 0, UI);
		shop.tag = "TouchObject";
		shop.spMan = Sprites("BucksSprites", shop.transform, UI);
		shop.popupPrefab = popup;
		frames.bucksShop = shop;
	}

	/// <summary>The equipment's name labels (art, so blank images named for what they show), one a
	/// catalogue id, then the extra ones.</summary>
	static GameObject[] NameLabels<T>(ObjectSetup catalogue, Transform parent, params string[] extra) where T : Component
	{
		// The array is sized as catalogue entries plus extras; with no extras it matches the
		// catalogue alone.
		GameObject[] labels = new GameObject[catalogue.ObjectCount + extra.Length];
		for (int i = 0; i < labels.Length; i++)
		{
			// This reads the name field of the entry's data component on the catalogue prefab
			// itself, so the catalogue has to be built first.
			string name = i < catalogue.ObjectCount ? CatalogueName(catalogue.objects[i].GetComponent<T>()) : extra[i - catalogue.ObjectCount];
			labels[i] = Image(name, parent, 0, 0);
			// Every label starts hidden.
			labels[i].SetActive(false);
		}
		return labels;
	}

	/// <summary>
	/// It checks the three equipment types and otherwise casts to ItemData, so it serves the four
	/// kinds NameLabels is called with.
	/// </summary>
	static string CatalogueName(Component data)
	{
		if (data is RodData) return ((RodData)data).rodname;
		if (data is LineData) return ((LineData)data).linename;
		if (data is LureData) return ((LureData)data).lurename;
		return ((ItemData)data).itemname;
	}

	/// <summary>The carousel's three slots: centre, next (right) and previous (left).</summary>
	static Transform[] Slots(string name, Transform parent)
	{
		// Slot 1 at x 400 and slot 2 at x -400 lie outside the 640-wide UI space (-320 to 320), so
		// GameHost.OnScreen keeps what sits there off the screen listing; only slot 0 at x 0 is
		// listed.
		return new Transform[] {
			Obj(name + "0", parent, 0, -60, 0, Objects).transform,
			Obj(name + "1", parent, 400, -60, 0, Objects).transform,
			Obj(name + "2", parent, -400, -60, 0, Objects).transform };
	}

	/// <summary>The "UI_PopupManager" prefab: a root whose first child holds the UIPopupMessage.</summary>
	static GameObject PopupPrefab()
	{
		// Everything the delegate builds is on the Popup layer, and the prefab carries its own
		// camera for that layer (mask 1 << 11 = 2048).
		return Engine.MakePrefab(delegate
		{
			GameObject root = Obj("UI_PopupManager");
			UIPopupMessage msg = Add<UIPopupMessage>("PopupMessage", root.transform, 0, 0, 0, Popup);
			Transform t = msg.transform;
			msg.spriteMan = Sprites("PopupSprites", t, Popup);
			msg.popupCam = Cam("PopupCamera", t, 1 << Popup).gameObject;
			// The back sits at z 5 and the object slots at z -5, so objects shown in the popup are
			// in front of its backdrop.
			msg.popupBack = Obj("PopupBack", t, 0, 0, 5, Popup);
			msg.popupBack.AddComponent<Renderer>();
			// All three object positions share one point, (0, 60, -5).
			msg.objectPos = new Transform[] { Obj("ObjectPos0", t, 0, 60, -5, Popup).transform, Obj("ObjectPos1", t, 0, 60, -5, Popup).transform, Obj("ObjectPos2", t, 0, 60, -5, Popup).transform };
			msg.levelMark = Obj("LevelMark", t, 0, 40, -5, Popup);
			msg.levelMark.AddComponent<Renderer>();
			msg.spMessage = Text("Message", t, 0, 0, Popup);
			msg.spMessage00 = Text("Message00", t, 0, -60, Popup);
			return root;
		});
	}

	/// <summary>TextSetup's messages: src/Resources/Text/NN.txt, one a message index.</summary>
	static TextAsset[] Texts()
	{
		// This throws if the Text folder is missing, as Directory.GetFiles does.
		string[] files = Directory.GetFiles(DataPath("Text"), "*.txt");
		// Sorting by path makes the array index follow the file names: 00.txt lands at index 0,
		// 01.txt at index 1, and so on, as long as the names keep the same width.
		System.Array.Sort(files);
		TextAsset[] list = new TextAsset[files.Length];
		// Each asset is named by its file name without extension and holds the file's text with
		// trailing line breaks removed.
		for (int i = 0; i < files.Length; i++)
			list[i] = new TextAsset(Path.GetFileNameWithoutExtension(files[i]), File.ReadAllText(files[i]).TrimEnd('\n', '\r'));
		return list;
	}
}
