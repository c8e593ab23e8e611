// Stand-in for the Unity engine's built-in components and assets. They hold their state (colour,
// text, volume, clip, playing for the clip's length, velocity) and draw nothing; missing art is a
// blank placeholder. The Rigidbody moves in the fixed step.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		/// <summary>
		/// Holds no image: the size is 1024 by 1024 unless set, where Unity reads it from the
		/// image.
		/// </summary>
		public int width = 1024, height = 1024;
	}
	public class Texture2D : Texture { }
	public class Font : Object
	{
		public Material material = new Material();
	}

	public class TextAsset : Object
	{
		[SerializeField] string content = "";
		public TextAsset() { }
		/// <summary>Host: the asset's text, read from the shipped data.</summary>
		public TextAsset(string name, string text) { this.name = name; content = text; }
		public string text { get { return content; } }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		/// <summary>
		/// A new material starts with a blank texture, so mainTexture is not null as it is in Unity
		/// when none is set.
		/// </summary>
		public Texture mainTexture = new Texture2D();
		public Vector2 mainTextureOffset = Vector2.zero;
		public Vector2 mainTextureScale = new Vector2(1, 1);
		public Material() { }
		public Material(Material source)
		{
			name = source.name; color = source.color; mainTexture = source.mainTexture;
			mainTextureOffset = source.mainTextureOffset; mainTextureScale = source.mainTextureScale;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial = new Material();
		bool ownMaterial;
		/// <summary>As in the engine, the first read makes this renderer's own copy.</summary>
		public Material material
		{
			get
			{
				if (!ownMaterial) { sharedMaterial = new Material(sharedMaterial); ownMaterial = true; }
				return sharedMaterial;
			}
			set { sharedMaterial = value; ownMaterial = true; }
		}
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public bool orthographic;
		public int cullingMask = -1;
		public float depth;
		public Color backgroundColor = Color.black;
		public Rect rect = new Rect(0, 0, 1, 1);
	}

	public class AudioClip : Object
	{
		/// <summary>
		/// One second unless set; in Unity the length is read-only and comes from the audio data.
		/// </summary>
		public float length = 1;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		float playedFor = -1;
		static readonly List<AudioSource> playing = new List<AudioSource>();

		public bool isPlaying { get { return playedFor >= 0; } }
		public void Play()
		{
			if (clip == null) return;
			playedFor = 0;
			if (!playing.Contains(this)) playing.Add(this);
		}
		public void Stop() { playedFor = -1; playing.Remove(this); }

		internal static void Tick(float dt)
		{
			foreach (AudioSource s in playing.ToArray())
			{
				s.playedFor += dt;
				if (s.clip == null || (!s.loop && s.playedFor >= s.clip.length) || s.destroyed) s.Stop();
			}
		}
	}

	public class AnimationState
	{
		public float speed = 1;
	}

	public class AnimationClip : Object
	{
		internal readonly AnimationState state = new AnimationState();
		public float length = 1;
		public float frameRate = 30;
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		AnimationClip current;
		float playedFor;
		static readonly List<Animation> running = new List<Animation>();

		public bool isPlaying { get { return current != null; } }

		public AnimationState this[string name] { get { AnimationClip c = GetClip(name); return c == null ? null : c.state; } }
		public AnimationClip GetClip(string name) { AnimationClip c; return clips.TryGetValue(name, out c) ? c : null; }
		public void AddClip(AnimationClip source, string newName) { clips[newName] = source; }
		/// <summary>A new clip made of frames first..last of the source.</summary>
		public void AddClip(AnimationClip source, string newName, int firstFrame, int lastFrame)
		{
			AnimationClip c = new AnimationClip();
			c.name = newName;
			c.frameRate = source == null ? 30 : source.frameRate;
			// Only the length is derived, e.g. frames 10 to 70 at 30 per second give 2 seconds;
			// unlike Unity, no keyframes are copied.
			c.length = Math.Abs(lastFrame - firstFrame) / c.frameRate;
			clips[newName] = c;
		}
		public void RemoveClip(string name) { if (current != null && GetClip(name) == current) Stop(); clips.Remove(name); }

		public bool Play() { return Start(clip); }
		public bool Play(string name) { return Start(GetClip(name)); }
		/// <summary>
		/// The play mode is ignored here.
		/// </summary>
		public bool Play(string name, PlayMode mode) { return Start(GetClip(name)); }
		public void Stop() { current = null; running.Remove(this); }

		bool Start(AnimationClip c)
		{
			if (c == null) return false;
			current = c;
			playedFor = 0;
			if (!running.Contains(this)) running.Add(this);
			return true;
		}

		internal static void Tick(float dt)
		{
			foreach (Animation a in running.ToArray())
			{
				a.playedFor += dt * (a.current == null ? 1 : a.current.state.speed);
				if (a.current == null || a.playedFor >= a.current.length || a.destroyed) a.Stop();
			}
		}
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public Font font;
		public Material material = new Material();
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
		/// <summary>The texture's screen rectangle: the transform in viewport units plus the inset.</summary>
		public bool HitTest(Vector3 screenPosition)
		{
			Vector3 p = transform.position;
			Vector3 s = transform.localScale;
			float x = p.x * Screen.width + pixelInset.x - s.x * Screen.width * 0.5f;
			float y = p.y * Screen.height + pixelInset.y - s.y * Screen.height * 0.5f;
			float w = pixelInset.width + s.x * Screen.width;
			float h = pixelInset.height + s.y * Screen.height;
			return new Rect(x, y, w, h).Contains(screenPosition);
		}
	}

	public class Rigidbody : Component
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		public Vector3 velocity;
		public bool useGravity = true;
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }

		internal void Step(float dt)
		{
			// One Euler step per frame with no mass, drag or collisions, unlike Unity's physics.
			if (useGravity) velocity += gravity * dt;
			transform.position += velocity * dt;
		}
	}

	/// <summary>
	/// Joints only hold their settings; no body is constrained, unlike Unity.
	/// </summary>
	public class Joint : Component
	{
		public Rigidbody connectedBody;
	}
	public class FixedJoint : Joint { }
	public class SpringJoint : Joint
	{
		public float spring, damper;
	}

	public class GUIStyle { }
	public class GUISkin : Object
	{
		public GUIStyle textField = new GUIStyle();
	}

	/// <summary>Immediate-mode GUI: the text field takes the keyboard text the host typed, as a
	/// phone's on-screen keyboard hands back the field's whole new text.</summary>
	public static class GUI
	{
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static bool changed;
		static string typed = "";
		/// <summary>The text fields drawn in the last OnGUI pass, for the host's screen.</summary>
		public static readonly List<KeyValuePair<Rect, string>> Fields = new List<KeyValuePair<Rect, string>>();

		/// <summary>Host: the keyboard's text for the next text field.</summary>
		public static void Type(string text) { typed += text; }

		public static string TextField(Rect position, string text, int maxLength, GUIStyle style)
		{
			changed = false;
			if (typed.Length > 0)
			{
				string next = typed;
				typed = "";
				if (next.Length > maxLength) next = next.Substring(0, maxLength);
				changed = next != text;
				text = next;
			}
			Fields.Add(new KeyValuePair<Rect, string>(position, text));
			return text;
		}
		public static string TextField(Rect position, string text) { return TextField(position, text, int.MaxValue, null); }
		/// <summary>
		/// Empty: no focus is set and nothing is drawn.
		/// </summary>
		public static void FocusControl(string name) { }
		public static void DrawTexture(Rect position, Texture image) { }
		internal static void BeginFrame() { Fields.Clear(); matrix = Matrix4x4.identity; }
		/// <summary>Text typed while no field was drawn is lost, as a phone shows no keyboard then.</summary>
		internal static void EndFrame() { typed = ""; }
		internal static void Reset() { BeginFrame(); typed = ""; changed = false; }
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivot)
		{
			float c = Mathf.Cos(angle * Mathf.Deg2Rad), s = Mathf.Sin(angle * Mathf.Deg2Rad);
			Matrix4x4 r = Matrix4x4.identity;
			r.m00 = c; r.m01 = -s; r.m10 = s; r.m11 = c;
			r.m03 = pivot.x - c * pivot.x + s * pivot.y;
			r.m13 = pivot.y - s * pivot.x - c * pivot.y;
			GUI.matrix = r * GUI.matrix;
		}
	}
}
