using System.IO;
using UnityEngine;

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

    /// <summary>Launches and taps the title past the tutorial, to Main.</summary>
    public static string LaunchToMain(string prefs = null)
    {
        prefs = Launch(prefs);
        TutorialManager.instance.nowTutorialStage = TutorialManager.TUTORIARUSTAGE.TUTORIAL_END;
        Scenes.TapTitle();
        return prefs;
    }
}
