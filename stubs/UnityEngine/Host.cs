// Stand-in for the Unity engine: time, input, screen, saved settings, the log and the application.
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }

		internal static string stamp { get { return "[" + time.ToString("0.00", CultureInfo.InvariantCulture) + "]"; } }
	}

	/// <summary>
	/// This stub has only Space and Mouse0, while Unity's KeyCode has many more keys and mouse
	/// buttons.
	/// </summary>
	public enum KeyCode { Space = 32, Mouse0 = 323 }

	// The host holds or releases a key or mouse button; *Down and *Up are true in the first frame after the change.
	public static class Input
	{
		static HashSet<KeyCode> _held = new HashSet<KeyCode>(), _now = new HashSet<KeyCode>(), _down = new HashSet<KeyCode>(), _up = new HashSet<KeyCode>();

		/// <summary>
		/// A settable field here so that the host can place the pointer; in Unity, mousePosition is
		/// read-only.
		/// </summary>
		public static Vector3 mousePosition;

		public static void Set(KeyCode key, bool held)
		{
			if (held) _held.Add(key);
			else _held.Remove(key);
		}

		internal static void next_frame()
		{
			_down = new HashSet<KeyCode>(_held);
			_down.ExceptWith(_now);
			_up = new HashSet<KeyCode>(_now);
			_up.ExceptWith(_held);
			_now = new HashSet<KeyCode>(_held);
		}

		internal static void clear()
		{
			_held.Clear();
			next_frame();
			next_frame();
			mousePosition = new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0f);
		}

		public static bool GetKey(KeyCode key) { return _now.Contains(key); }

		public static bool GetKeyDown(KeyCode key) { return _down.Contains(key); }

		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }

		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }

		public static bool GetMouseButtonUp(int button) { return _up.Contains(KeyCode.Mouse0 + button); }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 800 by 480, and Clear restores these values, unlike Unity, which reports the
		/// real window size.
		/// </summary>
		public static int width = 800;
		public static int height = 480;
	}

	// Loaded from, and saved at every Set to, a text file of key and value a line.
	public static class PlayerPrefs
	{
		static string _path = "playerprefs.txt";
		static Dictionary<string, string> _prefs;

		public static string path { get { return _path; } set { _path = value; _prefs = null; } }

		static Dictionary<string, string> prefs
		{
			get
			{
				if (_prefs == null) {
					_prefs = new Dictionary<string, string>();
					if (File.Exists(_path)) foreach (string line in File.ReadAllLines(_path)) {
						string[] kv = line.Split('\t');
						_prefs[kv[0]] = kv[1];
					}
				}
				return _prefs;
			}
		}

		static void set(string key, string value)
		{
			prefs[key] = value;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in prefs) lines.Add(kv.Key + "\t" + kv.Value);
			File.WriteAllLines(_path, lines);
		}

		public static bool HasKey(string key) { return prefs.ContainsKey(key); }

		public static int GetInt(string key)
		{
			int v;
			return HasKey(key) && int.TryParse(prefs[key], NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : 0;
		}

		public static float GetFloat(string key)
		{
			float v;
			return HasKey(key) && float.TryParse(prefs[key], NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0f;
		}

		public static string GetString(string key) { return HasKey(key) ? prefs[key] : ""; }

		public static void SetInt(string key, int value) { set(key, value.ToString(CultureInfo.InvariantCulture)); }

		public static void SetFloat(string key, float value) { set(key, value.ToString("R", CultureInfo.InvariantCulture)); }

		public static void SetString(string key, string value) { set(key, value); }
	}

	public static class Debug
	{
		public static void Log(object message) { System.Console.WriteLine(message); }
	}

	public static class Application
	{
		public static void Quit() { Engine.quit = true; }
	}

	public class GUISkin : Object
	{
	}
}
