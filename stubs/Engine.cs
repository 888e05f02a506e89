// Stand-in for the Unity engine's player loop, which can't be had here: the loaded scene, the order
// of a frame's calls and level loading, driven by the Player.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float resumeAt;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		private static readonly List<Routine> routines = new List<Routine>();
		private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static int? levelToLoad;

		/// <summary>Builds the objects of a level into the emptied scene; the Player sets it.</summary>
		public static Action<int> BuildLevel;

		public static void LoadLevel(int level)
		{
			objects.Clear();
			behaviours.Clear();
			routines.Clear();
			BuildLevel(level);
		}

		/// <summary>
		/// One frame of the given real length: Start for behaviours not yet started, Update,
		/// coroutines, then OnGUI; a level asked for by Application.LoadLevel loads at its end.
		/// </summary>
		public static void Frame(float seconds, KeyCode key = KeyCode.None, Vector3? click = null)
		{
			Time.time += seconds * Time.timeScale;
			Input.keyDown = key;
			GUI.BeginFrame(click);

			foreach (var behaviour in behaviours.ToArray())
			{
				if (!behaviour.started && behaviour.live)
				{
					behaviour.started = true;
					Send(behaviour, "Start");
				}
			}
			Call("Update");
			foreach (var routine in routines.ToArray())
			{
				if (routine.owner.live && Time.time >= routine.resumeAt)
					Step(routine);
			}
			Call("OnGUI");

			if (levelToLoad.HasValue)
			{
				int level = levelToLoad.Value;
				levelToLoad = null;
				LoadLevel(level);
			}
		}

		private static void Call(string message)
		{
			foreach (var behaviour in behaviours.ToArray())
			{
				if (behaviour.started && behaviour.live)
					Send(behaviour, message);
			}
		}

		internal static void Step(Routine routine)
		{
			if (!routine.body.MoveNext())
			{
				routines.Remove(routine);
				return;
			}
			var wait = routine.body.Current as WaitForSeconds;
			routine.resumeAt = Time.time + (wait == null ? 0 : wait.seconds);
			if (!routines.Contains(routine))
				routines.Add(routine);
		}

		/// <summary>Calls the component's parameterless method of that name, if it has one.</summary>
		internal static bool Send(Component target, string message)
		{
			var key = (target.GetType(), message);
			MethodInfo method;
			if (!methods.TryGetValue(key, out method))
			{
				method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				methods[key] = method;
			}
			if (method == null)
				return false;
			method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
			return true;
		}
	}
}
