// Stand-in for the Unity engine's runtime services: Time (a fixed 1/30 s step a frame), Random
// (seedable), Input (touches, keys and tilt set by the host), Screen, Application (levels, quit,
// URLs, the data folder), SystemInfo, Resources (prefabs the host registered), Debug (standard
// error) and the device vibration call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public const float Step = 1f / 30f;
		static float now, levelLoad;
		public static float timeScale = 1;
		public static float time { get { return now; } }
		public static float deltaTime { get { return Step * timeScale; } }
		public static float timeSinceLevelLoad { get { return now - levelLoad; } }
		public static int frameCount { get { return Engine.FrameCount; } }
		internal static void Advance() { now += deltaTime; }
		internal static void LevelLoaded() { levelLoad = now; }
		internal static void Reset() { now = 0; levelLoad = 0; timeScale = 1; }
	}

	public static class Random
	{
		static System.Random rng = new System.Random(0);
		static int seedValue;
		public static int seed { get { return seedValue; } set { seedValue = value; rng = new System.Random(value); } }
		public static float value { get { return (float)rng.NextDouble(); } }
		/// <summary>Max is exclusive for ints, inclusive for floats, as in the engine.</summary>
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public float deltaTime;
		public int tapCount;
		public TouchPhase phase;
	}

	public enum KeyCode { None = 0, Escape = 27, Return = 13, Menu = 319 }

	public static class Input
	{
		static readonly List<Touch> current = new List<Touch>();
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static Vector3 acceleration = new Vector3(0, -1, 0);

		public static Touch[] touches { get { return current.ToArray(); } }
		public static int touchCount { get { return current.Count; } }
		public static Touch GetTouch(int index) { return current[index]; }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }

		/// <summary>Host: a touch for the next frame.</summary>
		public static void AddTouch(Touch t) { current.Add(t); }
		/// <summary>Host: a key held for the next frame.</summary>
		public static void PressKey(KeyCode key) { keys.Add(key); }
		internal static void EndFrame() { current.Clear(); keys.Clear(); }
		internal static void Reset() { EndFrame(); acceleration = new Vector3(0, -1, 0); }
	}

	public static class Screen
	{
		public static int width = 640;
		public static int height = 960;
	}

	public enum RuntimePlatform { OSXEditor, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }

	public enum SystemLanguage { English, Korean, Unknown }

	public class AsyncOperation
	{
		public bool isDone { get; internal set; }
		/// <summary>
		/// Only 0 before loading and 1 after, whereas Unity reports intermediate fractions while a
		/// level loads.
		/// </summary>
		public float progress { get { return isDone ? 1 : 0; } }
	}

	public static class Application
	{
		/// <summary>
		/// Always LinuxPlayer, and isEditor is always false, whereas Unity reports the platform
		/// actually running.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static bool isEditor { get { return false; } }
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static string persistentDataPath = ".";
		public static int loadedLevel { get; internal set; }
		/// <summary>Called with each address OpenURL is given; the host prints it.</summary>
		public static Action<string> urlOpened;

		public static void LoadLevel(int index) { Engine.RequestLoad(index, false, null); }
		public static void LoadLevelAdditive(int index) { Engine.RequestLoad(index, true, null); }
		public static AsyncOperation LoadLevelAsync(int index)
		{
			AsyncOperation op = new AsyncOperation();
			Engine.RequestLoad(index, false, op);
			return op;
		}
		public static AsyncOperation LoadLevelAdditiveAsync(int index)
		{
			AsyncOperation op = new AsyncOperation();
			Engine.RequestLoad(index, true, op);
			return op;
		}
		public static void Quit() { Engine.QuitRequested = true; }
		public static void OpenURL(string url)
		{
			if (urlOpened != null) urlOpened(url);
		}
	}

	public static class SystemInfo
	{
		public static string deviceModel = "Console host";
		public static string deviceName = Environment.MachineName;
		public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }
		/// <summary>
		/// Always 0, whereas Unity reports the graphics card's memory in megabytes.
		/// </summary>
		public static int graphicsMemorySize { get { return 0; } }
	}

	public static class Resources
	{
		public static Object Load(string path) { return Engine.FindPrefab(path); }
		/// <summary>
		/// The type argument is ignored, whereas Unity returns only an asset of that type.
		/// </summary>
		public static Object Load(string path, Type type) { return Engine.FindPrefab(path); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
	}

	/// <summary>The device's vibrator: counts the calls.</summary>
	public static class iPhoneUtils
	{
		public static int vibrations;
		public static void Vibrate() { vibrations++; Debug.Log("(vibrate)"); }
	}
}
