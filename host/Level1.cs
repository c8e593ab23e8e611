// Level 1, the title: the title menu, the layout bar with its back button, the four help pages and
// the touch dispatcher.
using UnityEngine;

public static partial class Levels
{
	static void Level1()
	{
		Camera cam = Cam("TitleCamera", null, 1 << UI);

		UILayOut layout = LayOut("UILayOut");
		UITitleSprite titleSprite = Add<UITitleSprite>("UITitleSprite", null, 0, 0, 0, UI);
		titleSprite.spriteMan = Sprites("TitleSprites", titleSprite.transform, UI);

		GameObject howTo = Obj("HowTo", null, 0, 0, 0, UI);
		for (int i = 0; i < 4; i++) Image("HowToPage" + (i + 1), howTo.transform, 640 * i, 0);

		GameObject title = Obj("TitleControl");
		title.tag = "TouchObject";
		Music(title, "TitleMusic");
		TitleControl control = title.AddComponent<TitleControl>();
		control.titleSprite = titleSprite;
		control.titleLayOut = layout;
		control.howTo = howTo.transform;
		control.mainCam = cam;
		control.loading = LoadingPrefab();

		Obj("TouchManager").AddComponent<TouchManager>();
	}

	/// <summary>The menu layout: title bar with the menus' names, back, menu and bait buttons, arrows.</summary>
	static UILayOut LayOut(string name)
	{
		UILayOut layout = Add<UILayOut>(name, null, 0, 0, 0, UI);
		layout.spriteMan = Sprites("LayOutSprites", layout.transform, UI);
		layout.menuName = Names("MenuName", layout.transform, "Title_SelectMap", "Title_Menu", "Title_Information",
			"Title_Inventory", "Title_FishingStore", "Title_Setting", "Title_Harbor", "Title_Quest", "Title_BucksShop");
		layout.tapJoyIcon = Add<FreeBucksIcon>("FreeBucksIcon", null, -800, 280, -80, UI);
		return layout;
	}

	/// <summary>A set of name labels (art, so blank images named for what they show).</summary>
	static MenuNameManager Names(string name, Transform parent, params string[] names)
	{
		MenuNameManager man = Add<MenuNameManager>(name, parent, 0, 0, 0, UI);
		man.names = new GameObject[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			man.names[i] = Image(names[i], man.transform, 0, 0);
			man.names[i].SetActive(false);
		}
		return man;
	}

	/// <summary>A piece of art: a blank placeholder the screen lists by name.</summary>
	public static GameObject Image(string name, Transform parent, float x, float y, int layer = UI)
	{
		GameObject go = Obj(name, parent, x, y, 0, layer);
		go.AddComponent<Renderer>();
		return go;
	}

	static GameObject LoadingPrefab()
	{
		return Engine.MakePrefab(delegate
		{
			GameObject root = Obj("Loading", null, 0, 0, -50, UI);
			Image("LoadingImage", root.transform, 0, 0);
			Cam("LoadingCamera", root.transform, 1 << UI);
			return root;
		});
	}
}
