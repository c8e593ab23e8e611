// Level 3, fishing, loaded additively over a spot level (4-8): the game state and its fight, the rod,
// the reel, the lure, the line, the gauges, the bite sign, the splashes, the result screen and the
// fishing screen's buttons. The 3D view (layer 0) is seen by the main camera, the rest by the
// interface camera (layer 8).
using UnityEngine;

public static partial class Levels
{
	static void Level3()
	{
		// This is the popup prefab Level 0 registered under this name; the as cast yields null
		// rather than throwing if the loaded object is not a GameObject.
		GameObject popup = Resources.Load("UI_PopupManager") as GameObject;

		// The main camera sits at the pivot's origin, so moving CameraPivot, which GameState
		// holds, moves the 3D view.
		GameObject cameraPivot = Obj("CameraPivot", null, 0, 2, -10);
		Camera mainCam = Cam("MainCamera", cameraPivot.transform, 1 << 0, 0, 0, 0);
		// It is set to perspective for the 3D view on layer 0.
		mainCam.orthographic = false;
		Camera uiCam = Cam("InterfaceCamera", null, 1 << UI);
		uiCam.gameObject.AddComponent<InterfaceCamera>();

		// GameState is built inactive so none of its scripts wake before its fields are set; it is
		// switched on last, at the end of Level3, after the parts it refers to.
		GameState state = Obj("GameState", null, 0, 0, 0, 0, false).AddComponent<GameState>();
		state.gameObject.AddComponent<AudioSource>();
		state.soundEffct = Clips("FishingSound", 7);
		state.popupPrefab = popup;
		state.cameraPivot = cameraPivot;

		// The boat's view: the rod, the lure and the line, hidden while the cast scene (level 9) plays.
		GameObject objectRoot = Obj("ObjectRoot");
		state.objectRoot = objectRoot;
		RodManager rods = Obj("RodManager", objectRoot.transform, 0.6f, 0, -8, 0, false).AddComponent<RodManager>();
		rods.gameState = state;
		// The rod tip is a gravity-free rigidbody with a spring joint, and it is the first point
		// the line is drawn from.
		GameObject edge = Obj("RodEdge", objectRoot.transform, 0.6f, 2, -6);
		edge.AddComponent<Rigidbody>().useGravity = false;
		edge.AddComponent<SpringJoint>();
		rods.rodEdge = edge.transform;
		rods.boatPos = Obj("BoatPos", objectRoot.transform, 0, 0, -8).transform;

		lureControl lure = Obj("Lure", objectRoot.transform, 0.6f, 1, -6, 0, false).AddComponent<lureControl>();
		lure.gameState = state;
		// There is one model per lures.csv row: Catalogue subtracts the header, so a file of 6
		// lines gives 5 models, indexed like the catalogue.
		lure.lures = new GameObject[Catalogue("lures")];
		for (int i = 0; i < lure.lures.Length; i++) lure.lures[i] = Image("LureModel" + i, lure.transform, 0, 0, 0);
		// FishManager receives this node as its lureNode below.
		Transform lureNode = Obj("LureNode", lure.transform).transform;
		state.lureCon = lure;

		GameObject line = Obj("FishLine", objectRoot.transform, 0, 0, 0, 0, false);
		line.AddComponent<Renderer>();
		FishLineRender render = line.AddComponent<FishLineRender>();
		// The line runs from the rod edge to the lure, drawn in 8 segments as seen by the main
		// camera.
		render.lineSpot = new Transform[] { edge.transform, lure.transform };
		render.segments = 8;
		render.mainCam = mainCam;
		LineManager lines = line.AddComponent<LineManager>();
		// There is one line material per lines.csv row, counted by the same header-excluding rule
		// as the lure models.
		lines.lineMaterials = Mats("Line", Catalogue("lines"));
		rods.fishLine = line;

		RodControl rod = Obj("RodControl", null, 0, 0, 0, 0, false).AddComponent<RodControl>();
		rod.gameState = state;
		rod.gameObject.AddComponent<AudioSource>().clip = Clip("CastSound");

		// The reel is on the UI layer, so the interface camera shows it, not the 3D one.
		ReelControl reel = Obj("Reel", null, 0, 0, 0, UI, false).AddComponent<ReelControl>();
		reel.gameObject.AddComponent<Renderer>();
		state.guiReel = reel;

		FishManager fish = Obj("FishManager", null, 0, 0, 0, 0, false).AddComponent<FishManager>();
		fish.gameObject.AddComponent<FixedJoint>();
		fish.gameState = state;
		fish.lureNode = lureNode;
		state.fishManager = fish;

		UIGauge gauge = Obj("UIGauge", null, 0, 0, 0, UI, false).AddComponent<UIGauge>();
		gauge.spriteMan = Sprites("GaugeSprites", gauge.transform, UI);
		gauge.spritePopupMan = Sprites("GaugeDigits", gauge.transform, UI);
		state.gauge = gauge;

		// All three effects sit at (0, -1.7, -6) on layer 0, in the main camera's view.
		state.particleControl0 = Particle("LureRipple");
		state.particleControl1 = Particle("FishSplash");
		state.particleControl2 = Particle("FishRun");

		BiteMsg bite = Add<BiteMsg>("BiteMsg", null, 0, 0, 0, UI);
		bite.msg = Image("BiteSign", bite.transform, 0, 120);
		bite.msg.SetActive(false);
		state.biteMsg = bite;

		WaterSpark spark = Add<WaterSpark>("WaterSpark", null, 0, 0, 0, 0);
		spark.spark = Image("Spark", spark.transform, 0, 0, 0);
		state.waterSpark = spark;

		state.pauseMsg = Image("PauseMessage", null, 0, 0);
		state.backPlane = Image("BackPlane", null, 0, 0);
		state.backPlane.transform.localPosition = new Vector3(0, 0, 10);

		state.resultInterface = ResultScreen(state, popup);
		MainMapLayOut(state, rods, lure, lines, mainCam.gameObject, uiCam.gameObject);

		Obj("TouchManager").AddComponent<TouchManager>();

		// The seven parts are activated before GameState, so their objects are already active when
		// GameState's scripts wake; line.transform stands for the line object in this list.
		foreach (Component c in new Component[] { rods, lure, line.transform, rod, reel, fish, gauge })
			c.gameObject.SetActive(true);
		state.gameObject.SetActive(true);
	}

	static int Catalogue(string kind)
	{
		// This gives the row count without the header. Unlike Catalogue<T>, it reads the file with
		// no existence check, so a missing file throws FileNotFoundException.
		return System.IO.File.ReadAllLines(DataPath(System.IO.Path.Combine("Catalogue", kind + ".csv"))).Length - 1;
	}

	static ParticleControl Particle(string name)
	{
		ParticleControl p = Add<ParticleControl>(name, null, 0, -1.7f, -6, 0);
		p.gameObject.AddComponent<Renderer>();
		return p;
	}

	/// <summary>The result screen: its texts and badge under the InterfaceObject, which hides itself
	/// at start; the buttons, the weight digits and the fish on show beside it.</summary>
	static InterfaceObject ResultScreen(GameState state, GameObject popup)
	{
		PopupDisplay display = Add<PopupDisplay>("ResultPopup", null, 0, 0, 0, UI);
		display.spriteMan = Sprites("ResultSprites", display.transform, UI);
		display.spritePopupMan = Sprites("ResultPopupSprites", display.transform, UI);
		UIDigitObject digits = Add<UIDigitObject>("ResultDigits", null, 0, 0, 0, UI);
		digits.spriteMan = Sprites("DigitSprites", digits.transform, UI);
		// The shown fish is on layer 0 at (0, 1, -7), so the main camera, not the interface
		// camera, draws it.
		ResultFish shown = Add<ResultFish>("ResultFish", null, 0, 1, -7, 0);

		// The result screen stays inactive until every field is set and is activated at the end of
		// this method.
		GameObject go = Obj("ResultScreen", null, 0, 0, 0, UI, false);
		go.tag = "TouchObject";
		go.AddComponent<AudioSource>();
		InterfaceObject result = go.AddComponent<InterfaceObject>();
		result.popup = display;
		result.digitObject = digits;
		result.resultFish = shown;
		result.gameState = state;
		result.popupPrefab = popup;
		result.soundEffect = Clips("ResultSound", 3);
		// The result screen draws through the popup's own sprite manager rather than a second one.
		result.spMan = display.spriteMan;
		result.spfishName = Text("FishName", go.transform, 0, -80, UI);
		result.spFishInfo = Text("FishInfo", go.transform, 0, -200, UI);
		result.spInfoText = Text("InfoText", go.transform, 0, -300, UI);
		result.spFishCount = Text("FishCount", go.transform, 0, 360, UI);
		// Both badges share the mark's position, (180, -60) under the result screen.
		GameObject mark = Obj("NewFishMark", go.transform, 180, -60, 0, UI);
		Image("NewFish", mark.transform, 0, 0);
		Image("NewRecord", mark.transform, 0, 0);
		result.newFishMark = mark.transform;
		go.SetActive(true);
		return result;
	}

	/// <summary>The fishing screen's buttons (back, menu, bait), its menu and the dim backdrop.</summary>
	static void MainMapLayOut(GameState state, RodManager rods, lureControl lure, LineManager lines, GameObject mainCam, GameObject uiCam)
	{
		// This level builds its own layout bar, and UIMainMapLayOut draws with that layout's
		// sprite manager.
		UILayOut layout = LayOut("UILayOut");
		UIMenuButton menu = Add<UIMenuButton>("MenuSystem", null, 0, 0, 0, UI);
		menu.spriteMan = Sprites("MenuSprites", menu.transform, UI);

		// It stays inactive while wired and is switched on at the end.
		GameObject go = Obj("UIMainMapLayOut", null, 0, 0, 0, UI, false);
		go.tag = "TouchObject";
		go.AddComponent<AudioSource>();
		UIMainMapLayOut main = go.AddComponent<UIMainMapLayOut>();
		main.spriteMan = layout.spriteMan;
		main.menuSystem = menu;
		main.layOut = layout;
		main.gameState = state;
		main.rodManager = rods;
		main.lureControl = lure;
		main.lineManager = lines;
		// This is a backdrop at z 20, behind the interface, and it starts hidden.
		main.interfaceBack = Image("InterfaceBack", null, 0, 0);
		main.interfaceBack.transform.localPosition = new Vector3(0, 0, 20);
		main.interfaceBack.SetActive(false);
		main.mainCamera = mainCam;
		main.interfaceCamera = uiCam;
		main.loading = LoadingPrefab();
		main.audioClip = Clips("LayOutSound", 2);
		go.SetActive(true);
	}
}
