// Stand-in for the Unity engine (UnityEngine.Object), not the engine itself: a plain model for running the game's scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		private string objectName = "";
		internal bool dead;

		public string name {
			get { return this is Component c ? c.gameObject.objectName : objectName; }
			set { if (this is Component c) c.gameObject.objectName = value; else objectName = value; }
		}

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.dead; }

		public static bool operator ==(Object a, Object b) {
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return IsNull(this) ? "null" : name + " (" + GetType().FullName + ")"; }

		// 破棄はフレームの終わりに行われる
		public static void Destroy(Object obj) {
			if (!IsNull(obj)) EngineHost.pendingDestroy.Add(obj);
		}

		public static void DontDestroyOnLoad(Object target) {
			if (IsNull(target)) return;
			GameObject go = target is Component c ? c.gameObject : target as GameObject;
			if (go != null) go.keepOnLoad = true;
		}

		public static T FindObjectOfType<T>() where T : Object {
			T[] all = FindObjectsOfType<T>();
			return all.Length > 0 ? all[0] : null;
		}

		/// <summary>
		/// Only components are gathered, so FindObjectsOfType&lt;GameObject&gt;() gives an empty
		/// array in this stub, while Unity returns the active GameObjects.
		/// </summary>
		public static T[] FindObjectsOfType<T>() where T : Object {
			var found = new List<T>();
			foreach (GameObject go in EngineHost.SceneObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is T t) found.Add(t);
			return found.ToArray();
		}

		public static Object Instantiate(Object original) { return Copy(original, null); }
		/// <summary>
		/// The rotation argument is ignored and the copy keeps the source's rotation, while Unity
		/// gives the clone the rotation passed in.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Copy(original, position); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Copy(original, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Copy(original, position); }

		// 階層ごと複製し、階層内を指す参照を複製先へ付け替える
		static Object Copy(Object original, Vector3? position) {
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original is Component oc ? oc.gameObject : original as GameObject;
			// Any Object that is not a GameObject or a Component, such as a ScriptableObject,
			// throws in this stub, while Unity clones it.
			if (src == null) throw new ArgumentException("Instantiate takes a GameObject or a Component here.");
			var map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(src, null, map);
			copy.name = src.name + "(Clone)";
			copy.transform.rotation = src.transform.rotation;
			copy.transform.localPosition = position ?? src.transform.position;
			foreach (Object o in map.Values)
				if (o is Component c) {
					Repoint(c, c.GetType(), map, 0);
					if (c is UI.Button b) b.onClick.Repoint(map);
				}
			EngineHost.Activate(copy);
			return map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map) {
			var go = new GameObject(src.name);
			go.tag = src.tag;
			go.activeSelfValue = src.activeSelf;
			map[src] = go;
			Transform st = src.transform, t = go.transform;
			t.localPosition = st.localPosition;
			t.localScale = st.localScale;
			t.rotation = st.rotation;
			((RectTransform)t).sizeDelta = ((RectTransform)st).sizeDelta;
			if (parent != null) { t.parentValue = parent; parent.children.Add(t); }
			map[st] = t;
			foreach (Component c in src.components) {
				if (c is Transform) continue;
				Component cc = c.CloneFor(go);
				go.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in st.children) CopyTree(child.gameObject, t, map);
			return go;
		}

		// ゲーム側のフィールドを走査し、複製元の階層内のオブジェクトを複製先へ差し替える
		static void Repoint(object target, Type type, Dictionary<Object, Object> map, int depth) {
			for (Type t = type; t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object v = f.GetValue(target);
					object nv = CopyValue(v, map, depth);
					if (!ReferenceEquals(v, nv)) f.SetValue(target, nv);
				}
			}
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, int depth) {
			if (v == null || depth > 10) return v;
			if (v is Object o) return map.TryGetValue(o, out Object m) ? m : v;
			Type vt = v.GetType();
			if (v is Array a) {
				Array na = (Array)a.Clone();
				for (int i = 0; i < na.Length; i++) na.SetValue(CopyValue(na.GetValue(i), map, depth + 1), i);
				return na;
			}
			if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>)) {
				var nl = (IList)Activator.CreateInstance(vt);
				foreach (object e in (IList)v) nl.Add(CopyValue(e, map, depth + 1));
				return nl;
			}
			if (vt.IsClass && vt.IsDefined(typeof(SerializableAttribute), false) && !(v is string) && !(v is Delegate) && vt.Assembly != typeof(object).Assembly) {
				object clone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null);
				Repoint(clone, vt, map, depth + 1);
				return clone;
			}
			return v;
		}

		internal Object ShallowCopy() { return (Object)MemberwiseClone(); }
	}
}
