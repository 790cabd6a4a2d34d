// Stand-in for the Unity engine (Transform, RectTransform), not the engine itself: positions add up along the parents, with no rotation or scale in the maths.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	public class Transform : Component, IEnumerable {
		internal Transform parentValue;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
		public Quaternion rotation { get; set; } = Quaternion.identity;

		public Vector3 position {
			get { return parentValue == null ? localPosition : parentValue.position + localPosition; }
			set { localPosition = parentValue == null ? value : value - parentValue.position; }
		}

		public Transform parent {
			get { return parentValue; }
			set { SetParent(value, false); }
		}

		/// <summary>
		/// This overload and the parent setter keep the local position (worldPositionStays false),
		/// while in Unity both keep the world position.
		/// </summary>
		public void SetParent(Transform parent) { SetParent(parent, false); }

		public void SetParent(Transform parent, bool worldPositionStays) {
			Vector3 world = position;
			bool wasActive = gameObject.activeInHierarchy;
			if (parentValue != null) parentValue.children.Remove(this);
			parentValue = parent;
			if (parent != null) parent.children.Add(this);
			if (worldPositionStays) position = world;
			if (wasActive != gameObject.activeInHierarchy) {
				if (wasActive) EngineHost.Deactivate(gameObject); else EngineHost.Activate(gameObject);
			}
		}

		public Transform root {
			get {
				Transform t = this;
				while (t.parentValue != null) t = t.parentValue;
				return t;
			}
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public Transform Find(string name) {
			Transform t = this;
			foreach (string part in name.Split('/')) {
				t = t.children.Find(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public Vector3 TransformPoint(Vector3 position) { return this.position + position; }

		public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }

		internal override Component CloneFor(GameObject owner) { return owner.transform; }
	}

	public class RectTransform : Transform {
		public Vector2 sizeDelta { get; set; }
	}
}
