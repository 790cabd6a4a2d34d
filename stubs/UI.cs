// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.Events), not the engine itself: the parts keep what is set
// and draw nothing; a press is the host calling Button.onClick.Invoke().
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events {

	public delegate void UnityAction();

	public class UnityEvent {
		internal List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) { listeners.Add(call); }
		/// <summary>
		/// Clears every listener, scene-set ones included, while Unity's RemoveAllListeners leaves
		/// persistent listeners set in the Inspector.
		/// </summary>
		public void RemoveAllListeners() { listeners.Clear(); }

		// シーンで設定した呼び先は、複製した階層内なら複製先を呼ぶ
		internal void Repoint(Dictionary<Object, Object> map) {
			for (int i = 0; i < listeners.Count; i++)
				if (listeners[i].Target is Object t && map.TryGetValue(t, out Object m))
					listeners[i] = (UnityAction)System.Delegate.CreateDelegate(typeof(UnityAction), m, listeners[i].Method);
		}

		public void Invoke() {
			foreach (UnityAction call in listeners.ToArray()) call();
		}
	}
}

namespace UnityEngine.UI {

	public class Graphic : Behaviour {
		public Color color { get; set; } = Color.white;
		public bool raycastTarget { get; set; } = true;
	}

	public class Image : Graphic {
		private float fill = 1;

		public Sprite sprite { get; set; }
		public float fillAmount {
			get { return fill; }
			set { fill = Mathf.Clamp(value, 0, 1); }
		}
	}

	public class Text : Graphic {
		public string text { get; set; } = "";
	}

	public class Selectable : Behaviour {
		public bool interactable { get; set; } = true;
	}

	public class Button : Selectable {
		public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

		// 複製したボタンは同じ呼び先を持つ別のイベントを持つ
		internal override Component CloneFor(GameObject owner) {
			var b = (Button)base.CloneFor(owner);
			b.onClick = new ButtonClickedEvent { listeners = new List<UnityAction>(onClick.listeners) };
			return b;
		}
	}
}
