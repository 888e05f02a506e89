using UnityEngine;
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Xunit;

// The tests share static state (instances, time, prefs).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the levels that the Player builds, frame by frame, as the Player does.
/// </summary>
static class Driver
{
	public const float FrameSeconds = 1 / 30f;
	private static readonly StringWriter log = new StringWriter();

	/// <summary>
	/// Loads the level as on a new launch with these saved prefs, and runs its first frame.
	/// </summary>
	public static void Load(int level, params (string key, int value)[] prefs)
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		PlayerPrefs.DeleteAll();
		foreach (var pref in prefs)
			PlayerPrefs.SetInt(pref.key, pref.value);
		// Statics that a new launch starts without.
		typeof(GameController).GetProperty("IsPaused").SetValue(null, false);
		calculateur.nombre = 0;
		calculateur.fromGO = false;
		Time.timeScale = 1;
		BillingStandIn.SetPaidForTest(false);
		log.GetStringBuilder().Clear();
		Console.SetError(log);

		Engine.BuildLevel = Levels.Build;
		Engine.LoadLevel(level);
		Engine.Frame(FrameSeconds);
	}

	/// <summary>What Debug.Log and the stand-ins printed since Load.</summary>
	public static string Log
	{
		get { return log.ToString(); }
	}

	public static void Step(float seconds = FrameSeconds)
	{
		Engine.Frame(seconds);
	}

	public static bool Shows(string text)
	{
		return GUI.drawn.Any(item => item.text == text);
	}

	public static Rect RectOf(string text)
	{
		return GUI.drawn.First(item => item.text == text).rect;
	}

	/// <summary>
	/// A frame with a click on the centre of the first item drawn with this text, then a frame that
	/// draws the result.
	/// </summary>
	public static void Click(string text)
	{
		var rect = RectOf(text);
		ClickAt(rect.x + rect.width / 2, rect.y + rect.height / 2);
	}

	public static void ClickAt(float x, float y)
	{
		Engine.Frame(FrameSeconds, KeyCode.None, new Vector3(x, y, 0));
		Engine.Frame(FrameSeconds);
	}
}
