using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Starts the game as the example does, on a fresh engine and a prefs file of the test's own.
/// </summary>
public static class Host
{
    /// <summary>Empties the engine and launches to the title; a new prefs file unless one is given.</summary>
    public static string Launch(string prefs = null)
    {
        EngineHost.Reset();
        EngineHost.PrefsPath = prefs ?? Path.GetTempFileName();
        Scenes.Register();
        Scenes.Launch();
        return EngineHost.PrefsPath;
    }

    /// <summary>The object at "Root/child/path": a root object by name, then Transform.Find below it.</summary>
    public static Transform At(string path)
    {
        int slash = path.IndexOf('/');
        return slash < 0 ? GameObject.Find(path).transform : GameObject.Find(path.Substring(0, slash)).transform.Find(path.Substring(slash + 1));
    }

    /// <summary>A press of the button at path, then the given frames.</summary>
    public static void Press(string path, int frames)
    {
        At(path).GetComponent<Button>().onClick.Invoke();
        EngineHost.Frames(frames);
    }

    /// <summary>Launches and taps the title past the tutorial, to Main.</summary>
    public static string LaunchToMain(string prefs = null)
    {
        prefs = Launch(prefs);
        TutorialManager.instance.nowTutorialStage = TutorialManager.TUTORIARUSTAGE.TUTORIAL_END;
        Scenes.TapTitle();
        return prefs;
    }
}
