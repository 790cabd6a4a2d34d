// Stand-in for the Unity engine's devices (audio, animation, camera, 2D physics), not the engine itself:
// they keep the state set on them and make no sound or picture; colliders detect nothing.
using System.Collections.Generic;

namespace UnityEngine {

	public class AudioSource : Behaviour {
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public float volume { get; set; } = 1;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void PlayOneShot(AudioClip clip, float volumeScale) { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Animator : Behaviour {
		private Dictionary<string, bool> bools = new Dictionary<string, bool>();
		internal string state;    // 最後に再生したステート

		public RuntimeAnimatorController runtimeAnimatorController { get; set; }

		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
		public void SetTrigger(string name) { bools[name] = true; }
		public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) { state = stateName; }
		public void PlayInFixedTime(int stateNameHash, int layer = -1, float fixedTime = float.NegativeInfinity) { state = stateNameHash.ToString(); }

		internal override Component CloneFor(GameObject owner) {
			var a = (Animator)base.CloneFor(owner);
			a.bools = new Dictionary<string, bool>(bools);
			return a;
		}
	}

	public class Camera : Behaviour {
		public float orthographicSize { get; set; } = 5;
		public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
		public float aspect { get { return Screen.width * rect.width / (Screen.height * rect.height); } }
	}

	public class SpriteRenderer : Component {
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	// velocity は毎フレーム transform を動かす
	public class Rigidbody2D : Component {
		public Vector2 velocity { get; set; }
	}

	public class Collider2D : Behaviour { }

	public class BoxCollider2D : Collider2D {
		public Vector2 size { get; set; } = new Vector2(1, 1);
	}

	public struct ContactPoint2D {
		public ContactPoint2D(Vector2 normal) { this.normal = normal; }

		public Vector2 normal { get; }
	}

	// ホストが衝突を送るときに作る
	public class Collision2D {
		public Collision2D(params ContactPoint2D[] contacts) { this.contacts = contacts; }

		public ContactPoint2D[] contacts { get; }
	}
}
