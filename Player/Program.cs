using UnityEngine;
using System;
using System.Diagnostics;
using System.Globalization;
using System.Threading;

/// <summary>
/// The start: does the Unity player's part and no more. It loads level 0, runs frames and feeds
/// them the commands read from stdin, and prints the screen after each.
/// </summary>
public static class Program {
	private const float FrameSeconds = 1 / 30f;
	
	public static void Main(string[] args)
	{
		if (args.Length > 0)
			PlayerPrefs.Load(args[0]);
		Engine.BuildLevel = Levels.Build;
		Engine.LoadLevel(0);
		Engine.Frame(FrameSeconds);
		PrintScreen();
		
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			if (words[0] == "quit")
				return;
			
			KeyCode key;
			if (words[0] == "click" && words.Length == 3)
				Engine.Frame(FrameSeconds, KeyCode.None, new Vector3(Number(words[1]), Number(words[2]), 0));
			else if (words[0] == "key" && words.Length == 2 && Enum.TryParse(words[1], true, out key))
				Engine.Frame(FrameSeconds, key);
			else if (words[0] == "wait" && words.Length == 2)
				Wait(Number(words[1]));
			else
			{
				Console.WriteLine("commands: click X Y | key K | wait SECONDS | quit");
				continue;
			}
			PrintScreen();
		}
	}
	
	/// <summary>
	/// NaN when the word is no number: a click there hits nothing and a wait runs no frame.
	/// </summary>
	private static float Number(string word)
	{
		float number;
		return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out number) ? number : float.NaN;
	}
	
	/// <summary>
	/// Frames in real time, about 30 a second.
	/// </summary>
	private static void Wait(float seconds)
	{
		var clock = Stopwatch.StartNew();
		double last = 0;
		while (clock.Elapsed.TotalSeconds < seconds)
		{
			Thread.Sleep(33);
			double now = clock.Elapsed.TotalSeconds;
			Engine.Frame((float)(now - last));
			last = now;
		}
	}
	
	private static void PrintScreen()
	{
		Console.WriteLine("--- screen ---");
		foreach (var item in GUI.drawn)
		{
			var rect = item.rect;
			Console.WriteLine("{0} \"{1}\" at {2},{3} size {4}x{5}", item.kind, item.text.Replace("\n", "\\n"), rect.x, rect.y, rect.width, rect.height);
		}
		foreach (var text in UnityEngine.Object.FindObjectsOfType<GUIText>())
			Console.WriteLine("text {0}: {1}", text.name, text.text);
		foreach (var texture in UnityEngine.Object.FindObjectsOfType<GUITexture>())
		{
			if (texture.enabled)
				Console.WriteLine("texture {0}: {1}", texture.name, texture.texture == null ? "none" : texture.texture.name);
		}
	}
}
