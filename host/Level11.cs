// Level 11, the fish net (the player's kept fish) and, with GuiStatus 10, the fish album (every
// species): FishNetManager on the root, so that destroying its object closes the scene; the three
// fish slots (centre, next, previous), the per-species offsets, the size digits, the frame with its
// lock mark, the lock flash and the texts.
using UnityEngine;

public static partial class Levels
{
	static void Level11()
	{
		// The digits' Start makes the sprites the manager's Start shows, so their object comes first.
		GameObject digitObj = Obj("DigitNum", null, 0, 0, 0, UI);
		UIDigitObject digit = digitObj.AddComponent<UIDigitObject>();
		digit.spriteMan = Sprites("DigitSprites", digitObj.transform, UI);

		GameObject root = Obj("FishNetManager", null, 0, 0, 0, UI, false);
		root.tag = "TouchObject";
		digitObj.transform.parent = root.transform;
		FishNetManager man = root.AddComponent<FishNetManager>();
		Transform t = root.transform;
		man.digitNum = digit;
		man.maincamera = Cam("FishNetCamera", t, 1 << UI).gameObject;

		// Fish take their slot's parent, so the slots share one under the root.
		Transform slots = Obj("FishPos", t, 0, 0, 0, UI).transform;
		man.fishPos = new Transform[] {
			Obj("FishPos0", slots, 0, -20, -50, UI).transform,
			Obj("FishPos1", slots, 400, -20, -50, UI).transform,
			Obj("FishPos2", slots, -400, -20, -50, UI).transform };
		foreach (Transform slot in man.fishPos) slot.localScale = Vector3.one * 150;

		man.fishTransform = Add<FishNetPosition>("FishNetPosition", t, 0, 0, 0, UI);
		man.fishTransform.fishTrasform = new Transform[56];
		for (int i = 0; i < 56; i++)
			man.fishTransform.fishTrasform[i] = Obj("FishOffset" + i, man.fishTransform.transform, 0, 0, 0, UI).transform;

		GameObject frame = Image("FishNetFrame", t, 0, 0);
		frame.transform.localPosition = new Vector3(0, 0, 10);
		man.fishNetFrame = frame.AddComponent<UI_FishNetFrame>();
		man.fishNetFrame.lockMark = Image("LockMark", frame.transform, 170, -120);
		man.fishNetFrame.lockMark.SetActive(false);

		GameObject flash = Obj("FishLock", t, 0.5f, 0.5f, 0, UI);
		man.fishLock = flash.AddComponent<GUITexture>();

		man.spFishCount = Text("FishCount", t, 0, 330, UI);
		man.fishNames = Text("FishName", t, 0, 250, UI);
		man.spFishInfo = Text("FishInfo", t, 0, -230, UI);

		root.SetActive(true);
	}
}
