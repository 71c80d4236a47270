/*
 * Stand-in for the Unity engine: what the device and its operating system give the game. Keys and
 * typed text come from the player loop (Engine), links are printed, and no app answers an app
 * link. There is no touch keyboard here.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode
	{
		Backspace,
		Return
	}
	
	public static class Input
	{
		internal static string keyDown = string.Empty;
		
		public static string inputString { get; internal set; } = string.Empty;
		
		public static bool GetKeyDown (string name) => string.Equals (name, keyDown, StringComparison.OrdinalIgnoreCase);
		public static bool GetKeyDown (KeyCode key) => GetKeyDown (key.ToString ());
	}
	
	public enum TouchScreenKeyboardType
	{
		Default
	}
	
	public class TouchScreenKeyboard
	{
		public static bool isSupported => false;
		
		public string text = string.Empty;
		public bool done;
		
		public static TouchScreenKeyboard Open (string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert)
		{
			return new TouchScreenKeyboard { text = text };
		}
	}
	
	public static class Application
	{
		/// <summary>
		/// Stands in for the browser and the apps: prints the address.
		/// </summary>
		public static void OpenURL (string url)
		{
			Console.WriteLine ("open: " + url);
		}
	}
	
	/// <summary>
	/// Keeps its keys in PlayerPrefs.txt in the working directory, a key and its value a line, read
	/// when first used there and written by Save.
	/// </summary>
	public static class PlayerPrefs
	{
		private static string file;
		private static Dictionary<string, string> keys;
		
		private static Dictionary<string, string> Keys ()
		{
			string path = Path.GetFullPath ("PlayerPrefs.txt");
			if (path != file)
			{
				file = path;
				keys = new Dictionary<string, string> ();
				if (File.Exists (path))
					foreach (string[] line in File.ReadAllLines (path).Select (line => line.Split ('\t', 2)))
						keys[line[0]] = line[1];
			}
			return keys;
		}
		
		public static void SetString (string key, string value) => Keys ()[key] = value;
		public static void SetInt (string key, int value) => SetString (key, value.ToString ());
		public static string GetString (string key) => Keys ().TryGetValue (key, out string value) ? value : string.Empty;
		public static int GetInt (string key) => int.TryParse (GetString (key), out int value) ? value : 0;
		public static bool HasKey (string key) => Keys ().ContainsKey (key);
		public static void Save ()
		{
			IEnumerable<string> lines = Keys ().Select (pair => pair.Key + "\t" + pair.Value);
			File.WriteAllLines (file, lines);
		}
	}
}
