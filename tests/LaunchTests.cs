/*
 * Checks start-up across two launches that share one prefs file. The first launch creates a
 * nonzero user id, starts the tutorial route with five stamina and home music, and a later launch
 * with the same file reads back what the first one saved. The second test saves a finished
 * tutorial and expects the title to lead straight to Main.
 */
using UnityEngine;
using Xunit;

public class LaunchTests
{
    [Fact]
    public void FirstLaunchStartsTheTutorialAndTheNextKeepsTheUser()
    {
        string prefs = Host.Launch();
        Assert.Equal("Title", EngineHost.SceneName);
        Scenes.TapTitle();

        uint id = GameManager.instance.userID;
        Assert.NotEqual(0u, id);
        Assert.True(GameManager.instance.firstStartUp);
        Assert.Equal(5, StaminaManager.instance.staminaCount);
        Assert.Equal("TutorialMain", EngineHost.SceneName);
        Assert.Equal("01_home", Scenes.PlayingBGM());
        Assert.Empty(EngineHost.Exceptions);
        EngineHost.Quit();

        // The same prefs path goes back to Host.Launch, so this run reads the save the first run
        // left: the same user id, and firstStartUp now false.
        Host.Launch(prefs);
        Assert.Equal(id, GameManager.instance.userID);
        Assert.False(GameManager.instance.firstStartUp);
    }

    [Fact]
    public void ASavedFinishedTutorialGoesStraightToMain()
    {
        string prefs = Host.Launch();
        SaveData.instance.Set(SaveData.NEED_TUTORIAL_KEY, 0);
        EngineHost.Quit();

        Host.Launch(prefs);
        Scenes.TapTitle();
        Assert.Equal("Main", EngineHost.SceneName);
        Assert.Empty(EngineHost.Exceptions);
    }
}
