// Stand-in for the Unity engine (UnityEngine.GameObject), not the engine itself: a plain model for running the game's scripts.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;
		internal bool asset;
		internal bool keepOnLoad;
		private readonly Transform transformValue;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name, params Type[] components) {
			this.name = name;
			transformValue = new RectTransform();
			transformValue.go = this;
			this.components.Add(transformValue);
			EngineHost.objects.Add(this);
			foreach (Type t in components) AddComponent(t);
		}

		public Transform transform { get { return transformValue; } }
		public GameObject gameObject { get { return this; } }
		public string tag { get; set; } = "Untagged";
		public bool activeSelf { get { return activeSelfValue; } }

		public bool activeInHierarchy {
			get {
				for (Transform t = transformValue; t != null; t = t.parentValue)
					if (!t.gameObject.activeSelfValue) return false;
				return true;
			}
		}

		// アセット(プレハブ)の下にないシーン上のオブジェクトか
		internal bool InScene { get { return !dead && !transformValue.root.gameObject.asset; } }

		public void SetActive(bool value) {
			if (activeSelfValue == value) return;
			bool was = activeInHierarchy;
			activeSelfValue = value;
			if (was == activeInHierarchy) return;
			if (value) EngineHost.Activate(this); else EngineHost.Deactivate(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType) {
			if (componentType == typeof(Transform) || componentType == typeof(RectTransform)) return transformValue;
			var c = (Component)Activator.CreateInstance(componentType, true);
			c.go = this;
			components.Add(c);
			EngineHost.Activate(this);
			return c;
		}

		public T GetComponent<T>() { return transformValue.GetComponent<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return transformValue.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return transformValue.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return transformValue.GetComponentInParent<T>(); }

		public static GameObject Find(string name) {
			foreach (GameObject go in EngineHost.SceneObjects())
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			var found = new List<GameObject>();
			foreach (GameObject go in EngineHost.SceneObjects())
				if (go.tag == tag && go.activeInHierarchy) found.Add(go);
			return found.ToArray();
		}
	}
}
