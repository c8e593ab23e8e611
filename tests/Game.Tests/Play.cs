// Drives the game through the host, as a player would: commands in, screen out.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Play : IDisposable
{
	public readonly string DataPath;
	public readonly StringWriter Output = new StringWriter();
	public readonly GameHost Host;

	/// <summary>A new game (or the save in dataPath) booted to the title.</summary>
	public Play(string dataPath = null, int seed = 0)
	{
		DataPath = dataPath ?? Path.Combine(Path.GetTempPath(), "fishing-test-" + Guid.NewGuid().ToString("N"));
		Host = new GameHost(DataPath, Output, 640, 960, seed);
		Host.Boot();
		Host.Frames(30);
	}

	/// <summary>Runs the commands, one a line.</summary>
	public Play Do(params string[] commands)
	{
		foreach (string c in commands) Host.Do(c);
		return this;
	}

	public string Screen() { return Host.Screen(); }

	public static T Find<T>() where T : Component
	{
		return (T)UnityEngine.Object.FindObjectOfType(typeof(T));
	}

	/// <summary>How the screen prints message index: a text line.</summary>
	public static string Message(int index)
	{
		return "text \"" + GlobalData.Instance().textSetup.GetString(index).Replace("\n", "\\n") + "\"";
	}

	/// <summary>The sprite drawn for the object of that name.</summary>
	public static Sprite Sprite(string name)
	{
		foreach (RF_SpriteManager man in RF_SpriteManager.All)
			if (man != null)
				foreach (Sprite s in man.Sprites)
					if (s.client != null && s.client.name == name) return s;
		return null;
	}

	/// <summary>Tears the run down and boots again on the same save, as a restart would.</summary>
	public Play Restart() { return new Play(DataPath); }

	public void Dispose() { }
}
