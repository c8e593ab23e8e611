// The start: plays the engine's part for the game. It builds the levels (Levels.cs), runs the frame
// loop, turns the input commands into touches, keys and tilt, and prints what the screen shows.
using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

public class GameHost
{
	readonly TextWriter output;
	bool fingerDown;
	Vector2 fingerPos;
	int lastTapFrame = -100;
	int tapCount;

	public GameHost(string dataPath, TextWriter output, int width = 640, int height = 960, int seed = 0)
	{
		this.output = output;
		Engine.Reset();
		UnityEngine.Screen.width = width;
		UnityEngine.Screen.height = height;
		UnityEngine.Random.seed = seed;
		Directory.CreateDirectory(dataPath);
		Application.persistentDataPath = dataPath;
		Application.urlOpened = delegate (string url) { output.WriteLine("open url " + url); };
		Engine.LevelBuilder = Levels.Build;
	}

	/// <summary>Level 0, as the engine starts it, and its first frame (which asks for the title).</summary>
	public void Boot()
	{
		Engine.BuildLevel(0, false);
		Frame();
	}

	public bool Quit { get { return Engine.QuitRequested; } }

	public void Frame()
	{
		if (fingerDown) Touch(TouchPhase.Stationary, fingerPos);
		Engine.Frame();
	}

	public void Frames(int n)
	{
		for (int i = 0; i < n && !Quit; i++) Frame();
	}

	void Touch(TouchPhase phase, Vector2 pos)
	{
		UnityEngine.Touch t = new UnityEngine.Touch();
		t.fingerId = 0;
		t.phase = phase;
		t.position = pos;
		t.deltaPosition = phase == TouchPhase.Began ? Vector2.zero : pos - fingerPos;
		t.deltaTime = Time.deltaTime;
		if (phase == TouchPhase.Began)
		{
			// A second touch within 0.3 s and 40 pixels of the last one counts as a double tap.
			tapCount = Engine.FrameCount - lastTapFrame <= 9 && (pos - fingerPos).magnitude <= 40 ? tapCount + 1 : 1;
			lastTapFrame = Engine.FrameCount;
		}
		t.tapCount = tapCount;
		Input.AddTouch(t);
	}

	void Finger(TouchPhase phase, float x, float y)
	{
		Vector2 pos = new Vector2(x, y);
		Touch(phase, pos);
		fingerPos = pos;
		fingerDown = phase != TouchPhase.Ended;
		Engine.Frame();
	}

	/// <summary>Runs one input command; false once the game has quit or the input asks to.</summary>
	public bool Do(string line)
	{
		string[] w = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#")) return !Quit;
		string rest = w.Length > 1 ? w[1] : "";
		float[] n = Numbers(w[0] == "type" ? "" : rest);
		switch (w[0])
		{
			case "tap": Finger(TouchPhase.Began, n[0], n[1]); Finger(TouchPhase.Ended, n[0], n[1]); break;
			case "down": Finger(TouchPhase.Began, n[0], n[1]); break;
			case "move": Finger(TouchPhase.Moved, n[0], n[1]); break;
			case "up": Finger(TouchPhase.Ended, n[0], n[1]); break;
			case "tilt": Input.acceleration = new Vector3(n[0], n[1], n[2]); break;
			case "key":
				KeyCode key;
				if (!Enum.TryParse(rest.Trim(), true, out key)) { output.WriteLine("unknown key: " + rest); break; }
				Input.PressKey(key);
				Frame();
				break;
			case "type": GUI.Type(rest); Frame(); break;
			case "frames": Frames((int)n[0]); break;
			case "screen": output.Write(Screen()); break;
			case "quit": return false;
			default: output.WriteLine("unknown command: " + line); break;
		}
		output.Flush();
		return !Quit;
	}

	static float[] Numbers(string s)
	{
		string[] parts = s.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		float[] n = new float[Math.Max(3, parts.Length)];
		for (int i = 0; i < parts.Length; i++) float.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out n[i]);
		return n;
	}

	/// <summary>What the screen shows now: texts, popups, music playing, visible sprites (buttons) and text fields,
	/// each at the screen pixel a tap would need (origin bottom left).</summary>
	public string Screen()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendLine("-- screen: level " + Application.loadedLevel + " --");
		foreach (GameObject go in Engine.SceneObjects())
		{
			if (!go.activeInHierarchy) continue;
			GUIText gt = go.GetComponent<GUIText>();
			if (gt != null && gt.enabled && gt.text.Length > 0)
				sb.AppendLine(string.Format("label \"{0}\" at {1}", gt.text, Pixel(new Vector3(go.transform.position.x * UnityEngine.Screen.width, go.transform.position.y * UnityEngine.Screen.height), false)));
			SpriteText st = go.GetComponent<SpriteText>();
			if (st != null && st.Text.Length > 0 && Seen(go) && OnScreen(go.transform.position))
				sb.AppendLine(string.Format("text \"{0}\" at {1} ({2})", st.Text.Replace("\n", "\\n"), Pixel(go.transform.position, true), go.name));
			Renderer r = go.GetComponent<Renderer>();
			if (r != null && r.enabled && go.GetComponent<RF_SpriteManager>() == null && Seen(go) && OnScreen(go.transform.position))
				sb.AppendLine(string.Format("image {0} at {1}", go.name, Pixel(go.transform.position, true)));
			AudioSource music = go.GetComponent<AudioSource>();
			if (music != null && music.loop && music.isPlaying)
				sb.AppendLine(string.Format("music {0} at volume {1:F2}", music.clip.name, music.volume));
			if (go.GetComponent<UIPopupMessage>() != null)
				sb.AppendLine("popup " + go.transform.root.name);
		}
		foreach (RF_SpriteManager man in RF_SpriteManager.All.ToArray())
		{
			if (man == null) continue;
			foreach (Sprite s in man.Sprites)
				if (s.visible && Seen(s.client) && OnScreen(s.clientTransform.position))
					sb.AppendLine(string.Format("sprite {0} at {1}{2}", s.client.name, Pixel(s.clientTransform.position, true), Shows(s)));
		}
		foreach (var f in GUI.Fields)
			sb.AppendLine(string.Format("field \"{0}\" at {1:F0},{2:F0}", f.Value, f.Key.x + f.Key.width / 2, UnityEngine.Screen.height - f.Key.y - f.Key.height / 2));
		if (AddMobManager.instance != null && AddMobManager.instance.IsShowing) sb.AppendLine("ad banner");
		return sb.ToString();
	}

	/// <summary>What a number sprite draws, read from its cell on the sheet (as UIFrameObject, UIDigitObject,
	/// UIGauge and UIPopupMessage set them): a digit, the dot, LBS, or the coin or bucks icon.</summary>
	static string Shows(Sprite s)
	{
		string n = s.client.name;
		int x = Mathf.RoundToInt(s.lowerLeftUV.x * RF_SpriteManager.defaultTextureWidth), y = Mathf.RoundToInt((1 - s.lowerLeftUV.y) * RF_SpriteManager.defaultTextureHeight);
		if (n == "CoinIcon") return x == 740 ? " (bucks)" : " (coins)";
		if (n.StartsWith("QuantityNum")) return " shows " + ((x - 512) / 72 + 6 * ((y - 320) / 80));
		if (!n.StartsWith("UIFontNum") && n != "UIFontDot") return "";
		if (y == 652) return " shows " + x / 40;
		return x < 720 && x % 72 == 0 ? " shows " + x / 72 : x == 792 ? " shows ." : x == 820 ? " shows LBS" : "";
	}

	/// <summary>Rendered by an active camera that sees its layer.</summary>
	static bool Seen(GameObject go)
	{
		foreach (Camera cam in UnityEngine.Object.FindObjectsOfType(typeof(Camera)))
			if (cam.enabled && (cam.cullingMask & (1 << go.layer)) != 0) return true;
		return false;
	}

	static bool OnScreen(Vector3 p)
	{
		float half = GlobalData.Instance().HalfCamerHeight;
		return p.x > -320 && p.x < 320 && p.y > -half && p.y < half;
	}

	/// <summary>UI space (640 wide, centred, as TouchManager.TouchPoint maps touches) to screen pixels.</summary>
	static string Pixel(Vector3 p, bool ui)
	{
		if (ui)
		{
			float half = GlobalData.Instance().HalfCamerHeight;
			p.x = (p.x + 320) * UnityEngine.Screen.width / 640f;
			p.y = (p.y + half) * UnityEngine.Screen.height / (half * 2);
		}
		return string.Format(CultureInfo.InvariantCulture, "{0:F0},{1:F0}", p.x, p.y);
	}
}
