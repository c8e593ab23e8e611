// The host's scene files: Levels.Build(n) creates level n's objects, as Unity's scene n would
// hold them. Each level is a method LevelN in a file of its own (Level0.cs, Level1.cs, ...).
using System.IO;
using System.Reflection;
using UnityEngine;

public static partial class Levels
{
	public static void Build(int level)
	{
		MethodInfo m = typeof(Levels).GetMethod("Level" + level, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
		if (m == null) { Debug.LogError("no level " + level); return; }
		m.Invoke(null, null);
	}

	// ---- building blocks ----

	public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, int layer = 0, bool active = true)
	{
		GameObject go = new GameObject(name);
		go.layer = layer;
		if (parent != null) go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		go.SetActive(active);
		return go;
	}

	public static T Add<T>(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, int layer = 0) where T : Component
	{
		return Obj(name, parent, x, y, z, layer).AddComponent<T>();
	}

	/// <summary>A sprite batcher with its renderer and a blank material.</summary>
	public static RF_SpriteManager Sprites(string name, Transform parent, int layer)
	{
		GameObject go = Obj(name, parent, 0, 0, 0, layer);
		go.AddComponent<Renderer>();
		RF_SpriteManager man = go.AddComponent<RF_SpriteManager>();
		man.material = go.renderer.material;
		return man;
	}

	public static SpriteText Text(string name, Transform parent, float x, float y, int layer, string text = "")
	{
		SpriteText t = Add<SpriteText>(name, parent, x, y, 0, layer);
		t.Text = text;
		return t;
	}

	public static Camera Cam(string name, Transform parent, int mask, float x = 0, float y = 0, float z = -10)
	{
		Camera c = Add<Camera>(name, parent, x, y, z);
		c.cullingMask = mask;
		c.orthographic = true;
		return c;
	}

	public static AudioClip Clip(string name, float length = 1)
	{
		AudioClip c = new AudioClip();
		c.name = name;
		c.length = length;
		return c;
	}

	/// <summary>A level's music, looping and playing from the level's load (the scene's Play On Awake).</summary>
	static void Music(GameObject go, string name)
	{
		AudioSource music = go.AddComponent<AudioSource>();
		music.clip = Clip(name, 60);
		music.loop = true;
		music.Play();
	}

	public static AudioClip[] Clips(string name, int count)
	{
		AudioClip[] list = new AudioClip[count];
		for (int i = 0; i < count; i++) list[i] = Clip(name + i);
		return list;
	}

	public static Material Mat(string name)
	{
		Material m = new Material();
		m.name = name;
		return m;
	}

	public static Material[] Mats(string name, int count)
	{
		Material[] list = new Material[count];
		for (int i = 0; i < count; i++) list[i] = Mat(name + i);
		return list;
	}

	/// <summary>The shipped data folder (src/Resources, copied beside the program).</summary>
	public static string DataPath(string path)
	{
		return Path.Combine(System.AppContext.BaseDirectory, "Resources", path);
	}
}
