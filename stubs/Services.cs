// Stand-in for the Unity engine's services, which can't be had here: saved prefs, time, input,
// screen, resources, level loading, audio, cameras, logging, render settings and the leaderboard.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Kept in memory; once Load names a file of key=value lines, every set saves to it.
	/// </summary>
	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, string> values = new Dictionary<string, string>();
		private static string file;

		public static void Load(string path)
		{
			file = path;
			values.Clear();
			if (!File.Exists(path))
				return;
			foreach (var line in File.ReadAllLines(path))
			{
				int equals = line.IndexOf('=');
				if (equals > 0)
					values[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
			}
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			string value;
			int result;
			return values.TryGetValue(key, out value) && int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0)
		{
			string value;
			float result;
			return values.TryGetValue(key, out value) && float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Set(key, value.ToString(CultureInfo.InvariantCulture));
		}

		public static void SetFloat(string key, float value)
		{
			Set(key, value.ToString(CultureInfo.InvariantCulture));
		}

		public static void DeleteAll()
		{
			values.Clear();
			Save();
		}

		private static void Set(string key, string value)
		{
			values[key] = value;
			Save();
		}

		private static void Save()
		{
			if (file != null)
				File.WriteAllLines(file, values.Select(pair => pair.Key + "=" + pair.Value));
		}
	}

	public static class Time
	{
		/// <summary>Grows by each frame's real length times timeScale.</summary>
		public static float time { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	public static class Input
	{
		internal static KeyCode keyDown;

		public static bool GetKeyDown(KeyCode key)
		{
			return key != KeyCode.None && key == keyDown;
		}
	}

	public static class Screen
	{
		public static int width { get; set; } = 640;
		public static int height { get; set; } = 960;
	}

	public static class Resources
	{
		/// <summary>A texture when Resources/path.png ships with the build, else null.</summary>
		public static Object Load(string path)
		{
			if (!File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png")))
				return null;
			return new Texture2D { name = path };
		}
	}

	public static class Application
	{
		/// <summary>The scene is emptied and the level built at the end of the frame.</summary>
		public static void LoadLevel(int index)
		{
			Engine.levelToLoad = index;
		}
	}

	public static class RenderSettings
	{
		public static Material skybox;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Error.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.Error.WriteLine("Error: " + message);
		}

		public static void Break()
		{
			Console.Error.WriteLine("Debug.Break: the editor would pause here");
		}
	}

	/// <summary>No leaderboard service here: every report fails.</summary>
	public static class Social
	{
		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			callback(false);
		}
	}

	/// <summary>No sound device here: a source only keeps its settings and whether it plays.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;
		public bool loop;
		public bool playOnAwake = true;
		public float minDistance = 1;
		public float maxDistance = 500;

		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioListener : Behaviour
	{
	}

	public class Camera : Behaviour
	{
	}
}
