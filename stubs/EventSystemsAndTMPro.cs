// Stand-in for the Unity engine's UnityEngine.EventSystems and TextMesh Pro namespaces, not the real ones:
// the game imports both and uses nothing from them, so each holds one small type.
namespace UnityEngine.EventSystems {

	public class EventSystem : Behaviour { }
}

namespace TMPro {

	public class TextMeshProUGUI : UnityEngine.UI.Graphic {
		public string text { get; set; } = "";
	}
}
