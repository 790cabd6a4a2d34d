// Stand-in for Unity's Standard Assets CrossPlatformInputManager, not the real one: axes and buttons are set by the host.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput {

	public static class CrossPlatformInputManager {
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly HashSet<string> held = new HashSet<string>();

		public static float GetAxisRaw(string name) { return axes.TryGetValue(name, out float v) ? v : 0; }
		public static bool GetButton(string name) { return held.Contains(name); }

		public static void SetAxis(string name, float value) { axes[name] = value; }
		public static void SetButtonDown(string name) { held.Add(name); }
		public static void SetButtonUp(string name) { held.Remove(name); }

		internal static void Clear() { axes.Clear(); held.Clear(); }
	}
}
