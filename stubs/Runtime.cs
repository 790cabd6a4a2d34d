// Stand-in for the Unity engine (time, logging, prefs, input, application, screen, attributes), not the engine itself.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine {

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float realtimeSinceStartup { get { return (float)EngineHost.time; } }
	}

	public interface ILogger {
		bool logEnabled { get; set; }
	}

	public class Logger : ILogger {
		public bool logEnabled { get; set; } = true;
	}

	public static class Debug {
		public static ILogger logger { get; } = new Logger();

		public static void Log(object message) { Write(message); }
		/// <summary>
		/// Writes to the console exactly as Log does, with no error level, while Unity logs the
		/// message as an error.
		/// </summary>
		public static void LogError(object message) { Write(message); }
		public static void LogFormat(string format, params object[] args) { Write(string.Format(format, args)); }

		static void Write(object message) {
			if (logger.logEnabled) Console.WriteLine(message);
		}
	}

	// 値はキーと値のファイル(EngineHost.PrefsPath)に保存される
	public static class PlayerPrefs {
		internal static string path = Path.Combine(Path.GetTempPath(), "unity-playerprefs.txt");
		internal static Dictionary<string, object> values;

		static Dictionary<string, object> Values {
			get {
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (File.Exists(path))
					foreach (string line in File.ReadAllLines(path)) {
						string[] p = line.Split('\t');
						if (p.Length != 3) continue;
						string key = Uri.UnescapeDataString(p[1]), v = Uri.UnescapeDataString(p[2]);
						if (p[0] == "i") values[key] = int.Parse(v, CultureInfo.InvariantCulture);
						else if (p[0] == "f") values[key] = float.Parse(v, CultureInfo.InvariantCulture);
						else values[key] = v;
					}
				return values;
			}
		}

		static T Get<T>(string key, T defaultValue) {
			return Values.TryGetValue(key, out object v) && v is T t ? t : defaultValue;
		}

		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); }
		public static void DeleteAll() { Values.Clear(); }

		public static void Save() {
			var lines = new List<string>();
			foreach (var kv in Values) {
				string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string v = Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				lines.Add(type + "\t" + Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(v));
			}
			File.WriteAllLines(path, lines);
		}
	}

	public enum KeyCode {
		None = 0,
		Escape = 27,
		Space = 32,
	}

	public static class Input {
		public static Vector3 mousePosition { get; internal set; }

		public static bool GetKey(KeyCode key) { return GetKey(key.ToString()); }
		public static bool GetKey(string name) {
			name = name.ToLowerInvariant();
			return EngineHost.keysHeld.Contains(name) || EngineHost.keysDown.Contains(name);
		}
		public static bool GetKeyDown(KeyCode key) { return EngineHost.keysDown.Contains(key.ToString().ToLowerInvariant()); }

		public static bool GetMouseButtonDown(int button) { return EngineHost.mouseDown.Contains(button); }
		public static bool GetMouseButton(int button) { return EngineHost.mouseHeld.Contains(button) || EngineHost.mouseDown.Contains(button); }
		public static bool GetMouseButtonUp(int button) { return EngineHost.mouseUp.Contains(button); }
	}

	public enum RuntimePlatform {
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13,
		LinuxEditor = 16,
	}

	public static class Application {
		public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.Android;
		public static int targetFrameRate { get; set; } = -1;

		/// <summary>
		/// Only prints the URL, while Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
	}

	public static class Screen {
		public static int width { get; internal set; } = 720;
		public static int height { get; internal set; } = 1280;
	}

	public class AsyncOperation {
		/// <summary>
		/// Always done at once, while a Unity operation can still be running over later frames.
		/// </summary>
		public bool isDone { get { return true; } }
	}

	public static class Resources {
		/// <summary>
		/// Unloads nothing and returns a finished operation, while Unity frees unused assets.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}

	public static class Caching {
		/// <summary>
		/// Clears nothing and reports success, while Unity deletes cached asset bundles.
		/// </summary>
		public static bool CleanCache() { return true; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class SpaceAttribute : Attribute {
		public readonly float height;
		public SpaceAttribute() { height = 8; }
		public SpaceAttribute(float height) { this.height = height; }
	}
}
