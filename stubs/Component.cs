// Stand-in for the Unity engine (Component, Behaviour, MonoBehaviour), not the engine itself: a plain model for running the game's scripts.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	public class Component : Object {
		internal GameObject go;
		internal bool awoken;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }

		public T GetComponent<T>() {
			foreach (Component c in go.components)
				if (c is T t) return t;
			return default(T);
		}

		public T GetComponentInChildren<T>(bool includeInactive = false) {
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
			var found = new List<T>();
			Collect(go, includeInactive, found);
			return found.ToArray();
		}

		static void Collect<T>(GameObject g, bool includeInactive, List<T> found) {
			if (!includeInactive && !g.activeInHierarchy) return;
			foreach (Component c in g.components)
				if (c is T t) found.Add(t);
			foreach (Transform child in g.transform.children) Collect(child.gameObject, includeInactive, found);
		}

		public T GetComponentInParent<T>() {
			for (Transform t = transform; t != null; t = t.parent) {
				T c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}

		// Instantiate 用: 同じ値を持つ新しい部品(エンジン側の状態は初期化)
		internal virtual Component CloneFor(GameObject owner) {
			var c = (Component)ShallowCopy();
			c.go = owner;
			c.awoken = false;
			return c;
		}
	}

	public class Behaviour : Component {
		private bool enabledValue = true;
		internal bool isOn;    // OnEnable を送った状態か

		public bool enabled {
			get { return enabledValue; }
			set {
				if (enabledValue == value) return;
				enabledValue = value;
				if (value) EngineHost.Activate(gameObject);
				else if (isOn) { isOn = false; EngineHost.Message(this, "OnDisable"); }
			}
		}

		internal override Component CloneFor(GameObject owner) {
			var b = (Behaviour)base.CloneFor(owner);
			b.isOn = false;
			return b;
		}
	}

	public sealed class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int startFrame;
		internal bool stopped;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) {
			if (!gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = this, routine = routine, startFrame = EngineHost.frameCount };
			EngineHost.coroutines.Add(co);
			EngineHost.Step(co);
			return co;
		}

		public void StopCoroutine(IEnumerator routine) {
			foreach (Coroutine co in EngineHost.coroutines)
				if (ReferenceEquals(co.owner, this) && co.routine == routine) co.stopped = true;
		}

		public void Invoke(string methodName, float time) {
			EngineHost.invokes.Add(new EngineHost.PendingInvoke { target = this, method = methodName, due = EngineHost.time + time });
		}

		internal override Component CloneFor(GameObject owner) {
			var m = (MonoBehaviour)base.CloneFor(owner);
			m.started = false;
			return m;
		}
	}
}
