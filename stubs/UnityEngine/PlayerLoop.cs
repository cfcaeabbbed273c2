// Stands in for the Unity engine's player loop: scenes, frames, messages, coroutines, time, input, saved prefs and the application.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The engine's own part that the host drives: scenes by build index, one 1/60 s frame at a time.
	/// </summary>
	public static class PlayerLoop
	{
		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public bool invoke, stopped;
			public int frame;
			public double wake;
			public AsyncOperation loading;
		}

		public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action> ();
		public static readonly List<GameObject> objects = new List<GameObject> ();
		public static bool quit;
		internal static readonly List<(Object obj, double due)> destroys = new List<(Object, double)> ();
		internal static double now;
		internal static int frame;
		static readonly List<Routine> routines = new List<Routine> ();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo> ();
		static HashSet<KeyCode> pressed = new HashSet<KeyCode> ();
		static int nextLevel = -1, switchFrame;
		static AsyncOperation loading;

		// Every object of the old scene is destroyed, then the new one is built.
		public static void Load (int level)
		{
			foreach (var g in objects) {
				g.destroyed = true;
				g.components.ForEach (c => c.destroyed = true);
			}
			objects.Clear ();
			routines.Clear ();
			destroys.Clear ();
			nextLevel = -1;
			Application.loadedLevel = level;
			scenes [level] ();
			if (loading != null) loading.isDone = true;
			loading = null;
			StartBehaviours ();
		}

		// Behaviours that have not started get OnEnable, then, all of them after that, Start.
		static void StartBehaviours ()
		{
			var fresh = Behaviours ().Where (b => !b.started).ToList ();
			fresh.ForEach (b => Send (b, "OnEnable"));
			fresh.ForEach (b => { b.started = true; Send (b, "Start"); });
		}

		public static void Press (KeyCode key) { pressed.Add (key); }

		public static void Frame ()
		{
			frame++;
			Input.down = pressed;
			pressed = new HashSet<KeyCode> ();
			StartBehaviours ();
			foreach (var b in Behaviours ().Where (b => b.started))
				Send (b, "Update");
			now += Time.timeScale / 60.0;
			foreach (var r in routines.ToArray ()) {
				if (r.stopped || !r.owner)
					routines.Remove (r);
				else if ((r.loading != null ? r.loading.isDone : r.frame < frame && now + 1e-6 >= r.wake) && !Step (r))
					routines.Remove (r);
			}
			foreach (var d in destroys.Where (d => now + 1e-6 >= d.due).ToList ()) {
				destroys.Remove (d);
				Kill (d.obj);
			}
			if (nextLevel >= 0 && frame >= switchFrame)
				Load (nextLevel);
		}

		// Calls the method, whatever its access, on each behaviour of the object that has it.
		public static void Send (GameObject target, string method, params object[] args)
		{
			foreach (var b in target.components.OfType<MonoBehaviour> ().ToList ())
				Send (b, method, args);
		}

		static void Send (MonoBehaviour b, string method, params object[] args)
		{
			Method (b.GetType (), method, args.Length)?.Invoke (b, args);
		}

		internal static MethodInfo Method (Type type, string name, int count)
		{
			if (!methods.TryGetValue ((type, name, count), out var m))
				methods [(type, name, count)] = m = type.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault (x => x.Name == name && x.GetParameters ().Length == count);
			return m;
		}

		static List<MonoBehaviour> Behaviours ()
		{
			return objects.Where (g => g.activeInHierarchy).SelectMany (g => g.components).OfType<MonoBehaviour> ().Where (b => b.enabled).ToList ();
		}

		internal static void StartRoutine (MonoBehaviour owner, IEnumerator body, bool invoke)
		{
			var r = new Routine { owner = owner, body = body, invoke = invoke };
			if (Step (r)) routines.Add (r);
		}

		internal static void StopRoutines (MonoBehaviour owner)
		{
			foreach (var r in routines.Where (r => r.owner == owner && !r.invoke).ToList ()) {
				r.stopped = true;
				routines.Remove (r);
			}
		}

		// Runs the routine to its next yield; false once it has ended or was stopped.
		static bool Step (Routine r)
		{
			if (!r.body.MoveNext () || r.stopped) return false;
			r.frame = frame;
			r.wake = now + ((r.body.Current as WaitForSeconds)?.seconds ?? 0);
			r.loading = r.body.Current as AsyncOperation;
			return true;
		}

		static void Kill (Object obj)
		{
			if (obj is GameObject g) {
				foreach (Transform child in g.transform) Kill (child.gameObject);
				g.transform.SetParent (null);
				objects.Remove (g);
				g.components.ForEach (c => c.destroyed = true);
			} else if (obj is Component c) {
				c.gameObject.components.Remove (c);
			}
			obj.destroyed = true;
		}

		internal static AsyncOperation RequestLevel (int level, int frames)
		{
			nextLevel = level;
			switchFrame = frame + frames;
			return loading = new AsyncOperation { frame = frame };
		}
	}

	public static class Application
	{
		public static int targetFrameRate;
		/// <summary>
		/// This is always Android in the stub, whatever machine runs it.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static int loadedLevel { get; internal set; }

		public static void LoadLevel (int index) { PlayerLoop.RequestLevel (index, 0); }
		public static AsyncOperation LoadLevelAsync (int index) { return PlayerLoop.RequestLevel (index, 2); }
		/// <summary>
		/// Unity opens the address in a browser; this stub only writes it to the console.
		/// </summary>
		public static void OpenURL (string url) { Console.WriteLine ("open " + url); }

		public static void Quit ()
		{
			// Unity ends the player, while this stub only writes "quit" and sets a flag that stops
			// Main's read loop. Later calls still run.
			Console.WriteLine ("quit");
			PlayerLoop.quit = true;
		}
	}

	public enum RuntimePlatform { Android }

	public class AsyncOperation
	{
		internal int frame;
		public bool isDone { get; internal set; }
		public float progress { get { return isDone ? 1f : PlayerLoop.frame > frame ? 0.9f : 0f; } }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		public static float timeScale = 1f;
		/// <summary>
		/// Unity's time follows the real clock, but here it grows by a fixed 1/60 s, times
		/// timeScale, at each Frame call.
		/// </summary>
		public static float time { get { return (float)PlayerLoop.now; } }
	}

	public enum KeyCode { B, Escape }

	public static class Input
	{
		internal static HashSet<KeyCode> down = new HashSet<KeyCode> ();

		/// <summary>
		/// Unity's GetKey stays true for as long as a key is held. Here it matches GetKeyDown and
		/// is true only in the frame after Press.
		/// </summary>
		public static bool GetKey (KeyCode key) { return down.Contains (key); }
		public static bool GetKeyDown (KeyCode key) { return down.Contains (key); }
	}

	// Kept in memory for the run.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key, int defaultValue = 0) { return ints.TryGetValue (key, out int value) ? value : defaultValue; }
		public static void SetInt (string key, int value) { ints [key] = value; }
		public static void DeleteAll () { ints.Clear (); }
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
	}

	public static class AudioListener
	{
		public static bool pause;
	}
}
