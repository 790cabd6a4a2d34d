// Stand-in for the Unity engine's scene loading, not the engine itself: scenes are builders registered with EngineHost.AddScene.
namespace UnityEngine.SceneManagement {

	public static class SceneManager {
		// フレームの終わりに読み込む(登録のない名前は例外)
		public static void LoadScene(string sceneName) { EngineHost.RequestScene(sceneName); }
	}
}
