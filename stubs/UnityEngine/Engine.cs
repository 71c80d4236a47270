/*
 * Stand-in for the Unity engine: its player loop. Scenes are built by builders registered under
 * their names; frames last a fixed game time; taps, keys, typed text and pauses reach the scripts
 * as the engine passes on a device's screen and keyboard. Each scene load prints "scene: NAME".
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>
		/// The scene replaces the current one at the end of this frame.
		/// </summary>
		public static void LoadScene (string sceneName)
		{
			Engine.sceneToLoad = sceneName;
		}
	}
}

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static string sceneToLoad;
		
		private class Routine
		{
			public IEnumerator steps;
			public int frame;
			public double time;
		}
		
		private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		private static readonly List<Routine> routines = new List<Routine> ();
		private static readonly List<(Object obj, double at)> doomed = new List<(Object, double)> ();
		private static int frame;
		private static double time;
		
		public static void AddScene (string name, Action build)
		{
			scenes[name] = build;
		}
		
		/// <summary>
		/// One frame: new scripts wake and start, then Update, coroutines and LateUpdate run on the
		/// active objects; objects whose time is up are destroyed and a requested scene loads.
		/// </summary>
		public static void Frame ()
		{
			Wake ();
			Send ("Update");
			foreach (Routine routine in routines.ToArray ())
				if (routine.frame <= frame && routine.time <= time + 1e-6)
					Step (routine);
			Send ("LateUpdate");
			frame++;
			time += Time.deltaTime;
			foreach ((Object obj, double at) gone in doomed.ToArray ())
				if (gone.at <= time + 1e-6)
				{
					doomed.Remove (gone);
					gone.obj.destroyed = true;
					if (gone.obj is GameObject gameObject)
						objects.Remove (gameObject);
				}
			if (sceneToLoad != null)
				Load ();
		}
		
		/// <summary>
		/// Taps the active object at the path, as a mouse click's ray does: its scripts' OnMouseDown
		/// run only where it has an enabled Collider. Then one frame.
		/// </summary>
		public static bool Tap (string path)
		{
			Wake ();
			GameObject target = GameObject.Find (path);
			Collider collider = target?.GetComponent<Collider> ();
			bool tapped = collider != null && collider.enabled;
			if (tapped)
				target.SendMessage ("OnMouseDown");
			Frame ();
			return tapped;
		}
		
		/// <summary>
		/// Holds the key down for one frame; Backspace and Return also give their character.
		/// </summary>
		public static void Key (string name)
		{
			Input.keyDown = name;
			Input.inputString = Input.GetKeyDown (KeyCode.Backspace) ? "\b" : Input.GetKeyDown (KeyCode.Return) ? "\n" : string.Empty;
			Frame ();
			Input.keyDown = Input.inputString = string.Empty;
		}
		
		/// <summary>
		/// Types the text, one character a frame.
		/// </summary>
		public static void Type (string text)
		{
			foreach (char character in text)
			{
				Input.inputString = character.ToString ();
				Frame ();
			}
			Input.inputString = string.Empty;
		}
		
		public static void Wait (float seconds)
		{
			for (double end = time + seconds - 1e-6; time < end;)
				Frame ();
		}
		
		/// <summary>
		/// The app loses focus: every active script gets OnApplicationPause.
		/// </summary>
		public static void Pause ()
		{
			Send ("OnApplicationPause", true);
		}
		
		/// <summary>
		/// "NAME: TEXT" for each active TextMesh, line breaks as " / ", and "[NAME]" for each active
		/// object that can be tapped.
		/// </summary>
		public static List<string> Show ()
		{
			List<string> lines = new List<string> ();
			foreach (GameObject obj in objects)
			{
				if (!obj.activeInHierarchy)
					continue;
				if (obj.GetComponent<TextMesh> () is TextMesh mesh)
					lines.Add (obj.name + ": " + mesh.text.Replace ("\n", " / "));
				if (obj.GetComponent<Collider> () is Collider collider && collider.enabled)
					lines.Add ("[" + obj.name + "]");
			}
			return lines;
		}
		
		internal static void StartCoroutine (IEnumerator steps)
		{
			Routine routine = new Routine { steps = steps };
			routines.Add (routine);
			Step (routine);
		}
		
		internal static void Destroy (Object obj, float delay)
		{
			doomed.Add ((obj, time + delay));
		}
		
		/// <summary>
		/// Runs a coroutine to its next yield: null waits a frame, WaitForSeconds that much game time.
		/// </summary>
		private static void Step (Routine routine)
		{
			if (!routine.steps.MoveNext ())
			{
				routines.Remove (routine);
				return;
			}
			routine.frame = frame + 1;
			routine.time = time + (routine.steps.Current is WaitForSeconds wait ? wait.seconds : 0f);
		}
		
		private static void Load ()
		{
			string name = sceneToLoad;
			sceneToLoad = null;
			foreach (GameObject obj in objects)
				obj.destroyed = true;
			objects.Clear ();
			routines.Clear ();
			doomed.Clear ();
			Console.WriteLine ("scene: " + name);
			scenes[name] ();
			Wake ();
		}
		
		/// <summary>
		/// Awake for each script of an active object that has not had it, then Start likewise.
		/// </summary>
		private static void Wake ()
		{
			foreach (MonoBehaviour script in Scripts ())
				if (!script.awoken && script.gameObject.activeInHierarchy)
				{
					script.awoken = true;
					script.Call ("Awake");
				}
			foreach (MonoBehaviour script in Scripts ())
				if (!script.started && script.gameObject.activeInHierarchy)
				{
					script.started = true;
					script.Call ("Start");
				}
		}
		
		private static void Send (string message, object value = null)
		{
			foreach (MonoBehaviour script in Scripts ())
				if (script.started && script.gameObject.activeInHierarchy)
					script.Call (message, value);
		}
		
		private static List<MonoBehaviour> Scripts ()
		{
			List<MonoBehaviour> scripts = new List<MonoBehaviour> ();
			foreach (GameObject obj in objects)
				if (obj.activeInHierarchy)
					foreach (Component component in obj.components)
						if (component is MonoBehaviour script)
							scripts.Add (script);
			return scripts;
		}
	}
}
