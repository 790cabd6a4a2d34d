// Stand-in for the Unity engine's assets (AudioClip, Sprite, Texture2D, TextAsset, RuntimeAnimatorController), not the engine itself:
// they hold a name (and text) and no data.
namespace UnityEngine {

	public sealed class AudioClip : Object {
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) {
			return new AudioClip { name = name };
		}
	}

	public class Texture2D : Object {
		public int width { get; }
		public int height { get; }

		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public sealed class Sprite : Object {
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) {
			return new Sprite { texture = texture, rect = rect };
		}
	}

	public class TextAsset : Object {
		public TextAsset() : this("") { }
		public TextAsset(string text) { this.text = text; }

		public string text { get; }
	}

	public class RuntimeAnimatorController : Object { }
}
