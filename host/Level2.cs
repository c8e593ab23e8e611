// Level 2, the map select: the map with its camera and seven markers (spots 0-4, store, harbor),
// the spot info panel, the menu panel's buttons, the layout bar, the full-version button and the
// touch dispatcher. The map lies in the 640-wide UI space, so a marker's position is where to tap.
using UnityEngine;

public static partial class Levels
{
	static readonly string[] pointerNames = { "Spot1", "Spot2", "Spot3", "Spot4", "Spot5", "Store", "Harbor" };
	static readonly Vector2[] pointerPos = {
		new Vector2(-150, 220), new Vector2(130, 260), new Vector2(-170, 20), new Vector2(160, -20),
		new Vector2(-20, -220), new Vector2(230, -200), new Vector2(-230, -200) };

	static void Level2()
	{
		// The layout's Start makes the sprites the manager's Start hides, so it comes first.
		UILayOut layOut = LayOut("UILayOut");
		GameObject manager = Obj("MapSelectManager");
		manager.tag = "TouchObject";
		manager.AddComponent<AudioSource>().clip = Clip("ButtonSound");
		MapSelectManager select = manager.AddComponent<MapSelectManager>();

		// The map scene: what MapSelectManager.Disable hides under a full-screen frame.
		GameObject sceneRoot = Obj("MapScene");
		Image("Map", sceneRoot.transform, 0, 0, 0).transform.localPosition = new Vector3(0, 0, 10);
		MapSelectCamera cam = Add<MapSelectCamera>("MapCamera", sceneRoot.transform, 0, 0, -10);
		cam.gameObject.AddComponent<Camera>().cullingMask = 1 << 0;
		cam.mapPosition = new Transform[5];
		for (int i = 0; i < 5; i++)
			cam.mapPosition[i] = Obj("MapView" + i, sceneRoot.transform, pointerPos[i].x, pointerPos[i].y, -5).transform;

		select.mapPointer = new MapPointer[7];
		for (int i = 0; i < 7; i++)
		{
			GameObject p = Image(pointerNames[i], sceneRoot.transform, pointerPos[i].x, pointerPos[i].y, 0);
			p.tag = "TouchObject";
			MapPointer pointer = p.AddComponent<MapPointer>();
			pointer.index = i;
			pointer.manager = select;
			select.mapPointer[i] = pointer;
		}

		GameObject infoObj = Obj("UIMapInfo", sceneRoot.transform, 0, 0, 0, UI);
		infoObj.AddComponent<Renderer>();
		infoObj.AddComponent<RF_SpriteManager>();
		infoObj.AddComponent<AudioSource>();
		UIMapInfo info = infoObj.AddComponent<UIMapInfo>();
		info.kor_mat = Mat("MapInfoKor");
		info.en_mat = Mat("MapInfoEn");
		info.fishTransform = Obj("FishPos", infoObj.transform, -88, -355, -207, UI).transform;
		info.fishTransform.localScale = Vector3.one * 300;
		info.fishNameTxt = Names("FishName", infoObj.transform, "FishNames_Perch", "FishNames_Salmon",
			"FishNames_King", "FishNames_Gula", "FishNames_Marlin");

		Cam("UICamera", null, 1 << UI, 0, 0, -100);
		GameObject back = Image("UIBack", null, 0, 0);
		back.transform.localPosition = new Vector3(0, 0, 20);
		back.renderer.material.color = new Color(0, 0, 0, 0.8f);
		back.SetActive(false);

		UIMenuButton menuButton = Add<UIMenuButton>("UIMenuButton", null, 0, 0, 0, UI);
		menuButton.spriteMan = Sprites("MenuButtonSprites", menuButton.transform, UI);

		GameObject full = Image("FullVersionButton", null, 0, -680);
		GameObject music = Obj("MapMusic");
		Music(music, "MapMusic");

		select.cam = cam;
		select.sceneRoot = sceneRoot;
		select.uiBack = back;
		select.layOut = layOut;
		select.menuButton = menuButton;
		select.mapInfoUI = info;
		select.popupPrefab = (GameObject)Resources.Load("UI_PopupManager");
		select.backMusic = music.audio;
		select.loading = LoadingPrefab();
		select.fullVersion = full.AddComponent<FullVersionButton>();

		Obj("TouchManager").AddComponent<TouchManager>();
	}
}
