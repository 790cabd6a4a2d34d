/*
 * Tests the present flow end to end: the tutorial gift being stocked and collected once, one
 * present surviving a quit and being collected from its own row, and the next-day login bonus
 * being shown and granted once. Each test launches the host, drives the UI by pressing hierarchy
 * paths, and checks the singleton managers. Saved state carries from one launch to the next
 * through the prefs string that LaunchToMain returns.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PresentTests
{
    /// <summary>
    /// Every press in this class goes through Host.Press with the same second argument, 2.
    /// </summary>
    static void Press(string path)
    {
        Host.Press(path, 2);
    }

    [Fact]
    public void TheTutorialGiftIsStockedAndCollectedOnce()
    {
        Host.Launch();
        Scenes.TapTitle();
        // Setting the stage straight to TUTORIAL_7 before loading TutorialMain skips the earlier
        // stages; collecting the gift is then expected to move it to TUTORIAL_8.
        TutorialManager.instance.nowTutorialStage = TutorialManager.TUTORIARUSTAGE.TUTORIAL_7;
        GameManager.instance.ChangeScene("TutorialMain");
        EngineHost.Frames(3);

        Press("UICanvas/PanelMaker/TutorialPanel1(Clone)/PresentButton");
        Assert.Single(PresentStock.instance.presents);
        // Comparing only .Date makes the check independent of the time of day the gift was
        // stamped.
        Assert.Equal(System.DateTime.Now.Date, PresentStock.instance.presents[0].presentDate.Date);
        Assert.False(GameObject.Find("PanelMaker").GetComponent<PanelMaker>().CheckPanel());

        Press("UICanvas/PresentButton");
        // The menu holds one row under Content for each stocked present, so one gift gives one
        // child.
        Assert.Equal(1, GameObject.FindObjectOfType<PresentMenuPanel>().transform.Find("Content").childCount);
        Press("UICanvas/MiddlePanelMaker/PresentMenuPanel(Clone)/AllGetButton");
        Press("UICanvas/MiddlePanelMaker/PresentMenuPanel(Clone)/AllGetPresentPanel(Clone)/GetButton");
        Assert.Equal(300, PlayerDataManager.instance.fishNum);
        Assert.Empty(PresentStock.instance.presents);
        Assert.Equal(0, GameObject.FindObjectOfType<PresentMenuPanel>().transform.Find("Content").childCount);
        Assert.Equal(TutorialManager.TUTORIARUSTAGE.TUTORIAL_8, TutorialManager.instance.nowTutorialStage);
        Assert.Empty(EngineHost.Exceptions);

        // Running AllGetPresent again on the now-empty stock must grant nothing, so fishNum stays
        // 300.
        PresentStock.instance.AllGetPresent();
        Assert.Equal(300, PlayerDataManager.instance.fishNum);
    }

    [Fact]
    public void OnePresentIsCollectedFromItsRowAndTheStockSurvivesARestart()
    {
        // The returned prefs are handed to the second launch, so the stock written before Quit is
        // what gets reloaded.
        string prefs = Host.LaunchToMain();
        GameObject gift = new GameObject("Gift", typeof(PresentData));
        // The reward fields are private, so SetField writes them to make a gift of 2 hearts.
        EngineHost.SetField(gift.GetComponent<PresentData>(), "_reward", Mission.REWARD_CATEGORY.REWARD_HEART);
        EngineHost.SetField(gift.GetComponent<PresentData>(), "_rewardNum", 2);
        PresentStock.instance.AddPresent(gift.GetComponent<PresentData>());
        EngineHost.Quit();

        Host.LaunchToMain(prefs);
        Press("UICanvas/PresentButton");
        // The row's own GetButton is clicked through onClick rather than by path.
        GameObject.FindObjectOfType<PresentObject>().transform.Find("GetButton/Button").GetComponent<Button>().onClick.Invoke();
        EngineHost.Frames(2);
        // Stamina starts at 5 (RunTests drains it with -1 and -4 to reach 0), so 2 hearts give 7.
        Assert.Equal(7, StaminaManager.instance.staminaCount);
        Assert.Empty(PresentStock.instance.presents);
        Assert.NotNull(GameObject.FindObjectOfType<AllGetInfoBoard>());
        Assert.Null(GameObject.FindObjectOfType<PresentObject>());
    }

    [Fact]
    public void ANextDayLaunchShowsTheLoginBonusOnceAndItsEndGrantsTheReward()
    {
        string prefs = Host.LaunchToMain();
        // Storing yesterday's ticks as the last login day makes the next launch count as a new
        // day.
        SaveData.instance.SaveString(SaveData.LAST_LOGIN_DAY_KEY, System.DateTime.Now.AddDays(-1).Ticks.ToString(), true);
        EngineHost.Quit();

        Host.LaunchToMain(prefs);
        Assert.Equal(ApplicationData.LOGINSTATE.LOGINSTATE_NEXTDAY, GameManager.instance.loginInfo);
        GameObject image = Host.At("UICanvas/LoginBonus/RewardImage").gameObject;
        Scenes.LoginBonusEnd();
        Assert.True(image.activeSelf && image.GetComponent<Animator>().enabled);
        Assert.Equal(5, PurchasableCurrencyManager.instance.currencyCount);

        // Leaving for the park and coming back to Main must not show or grant the bonus again: the
        // image stays inactive and the currency stays at 5.
        Press("UICanvas/ParkButton");
        Press("UICanvas/Header/HeaderBackButton");
        Assert.Equal("Main", EngineHost.SceneName);
        Scenes.LoginBonusEnd();
        Assert.False(Host.At("UICanvas/LoginBonus/RewardImage").gameObject.activeSelf);
        Assert.Equal(5, PurchasableCurrencyManager.instance.currencyCount);
        Assert.Empty(EngineHost.Exceptions);
    }
}
