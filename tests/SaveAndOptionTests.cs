/*
 * Drives a hosted engine through launches, frames, quits and relaunches. It checks that state
 * written through SaveData, PlayerPrefs, GameManager, StaminaManager and AudioManager survives or
 * resets as expected, and that option, ad, back-key, header and camera behaviour shows up in the
 * scene. Host.Launch returns the prefs file path. Passing that path back to Host.Launch or
 * Host.LaunchToMain after EngineHost.Quit restarts the game on the same saved data, and every
 * restart check depends on that pairing. The lookup helpers use GameObject.Find, so the named
 * object must be active in the current scene.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Save data, user ID, stamina, sound and options, ads, the back key and the header displays.</summary>
public class SaveAndOptionTests
{
    static void Press(string name)
    {
        Host.Press(name, 1);
    }

    static string TextOf(string name)
    {
        // GameObject.Find returns null for a missing or inactive object, so a wrong name fails
        // here with a NullReferenceException rather than an assertion message.
        return GameObject.Find(name).GetComponent<Text>().text;
    }

    static Transform Front()
    {
        // The children of PanelMaker are the open panels, in the order they were opened, as the
        // option test reads them.
        return GameObject.Find("PanelMaker").transform;
    }

    static Transform StaminaGauge()
    {
        // The tests treat child i as the pip for point i+1: with 4 points child 4 is off, and with
        // 5 points it is on.
        return GameObject.Find("StaminaGauge").transform;
    }

    // ---- one test a job ----

    [Fact]
    public void SavedValuesComeBackAfterARestart()
    {
        // Keep the returned prefs path so the relaunch reads the same file.
        string prefs = Host.Launch();
        // Set and SaveInt are both read back through LoadInt, so Set stores an int under its key
        // too.
        SaveData.instance.Set("SetKey", 3);
        SaveData.instance.SaveInt("IntKey", 7);
        SaveData.instance.SaveString("StringKey", "neko");
        // Quitting first makes the next launch build its instances from the file and not from
        // memory.
        EngineHost.Quit();

        Host.Launch(prefs);
        Assert.Equal(3, SaveData.instance.LoadInt("SetKey"));
        Assert.Equal(7, SaveData.instance.LoadInt("IntKey"));
        Assert.Equal("neko", SaveData.instance.LoadString("StringKey"));
    }

    [Fact]
    public void DestroyUserIDMakesTheNextLaunchIssueANewOne()
    {
        string prefs = Host.Launch();
        uint id = GameManager.instance.userID;
        // DestroyUserID zeroes the ID in memory, and the next launch on the same prefs issues a
        // fresh, non-zero one.
        GameManager.instance.DestroyUserID();
        Assert.Equal(0u, GameManager.instance.userID);
        EngineHost.Quit();

        Host.Launch(prefs);
        Assert.NotEqual(0u, GameManager.instance.userID);
        Assert.NotEqual(id, GameManager.instance.userID);
    }

    [Fact]
    public void ASpentPointStartsTheSavedTimerAndComesBackWhenItHasPassed()
    {
        string prefs = Host.LaunchToMain();
        StaminaManager.instance.AddStamina(-2);   // two at once from full start the timer too
        // Full is 5, so two spent leave 3, and two frames are far too short for the ten-minute
        // timer to return a point.
        EngineHost.Frames(2);
        Assert.Equal(3, StaminaManager.instance.staminaCount);
        // Refilling to 5 and spending one shows that a single point spent from full also sets a
        // new ten-minute deadline, seen as "10:00" and a saved time 9.9 to 10 minutes ahead.
        StaminaManager.instance.AddStamina(2);
        StaminaManager.instance.AddStamina(-1);
        EngineHost.Frame();
        Assert.Equal(4, StaminaManager.instance.staminaCount);
        Assert.False(StaminaGauge().GetChild(4).gameObject.activeSelf);
        Assert.Equal("10:00", StaminaGauge().Find("Time").GetComponent<Text>().text);
        // The deadline is stored as DateTime.ToString text and parsed back in the same culture,
        // which is also how the past deadline is written below.
        DateTime saved = DateTime.Parse(PlayerPrefs.GetString("RecoverTimeKey"));
        Assert.InRange((saved - DateTime.Now).TotalMinutes, 9.9, 10);
        EngineHost.Quit();

        // A deadline one second in the past, written between quit and relaunch, makes the launch
        // return the spent point, so 4 becomes 5.
        PlayerPrefs.SetString("RecoverTimeKey", DateTime.Now.AddSeconds(-1).ToString());
        // Save flushes PlayerPrefs so the relaunch reads the edited value.
        PlayerPrefs.Save();
        Host.LaunchToMain(prefs);
        Assert.Equal(5, StaminaManager.instance.staminaCount);
        Assert.True(StaminaGauge().GetChild(4).gameObject.activeSelf);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void TheOptionPanelShowsTheIDTogglesSoundAndOpensItsPanels()
    {
        Host.LaunchToMain();
        Press("OptionButton");
        Assert.Equal(GameManager.instance.userID.ToString(), TextOf("IDText"));
        Assert.True(AdfurikunManager.instance.isShowBanner);

        // Muting sets both the BGM level and each effect source to 0 and swaps the button sprite.
        Press("VolumeButton");
        Assert.Equal(0f, AudioManager.instance.allBGMVolume);
        Assert.Equal(0f, GameObject.Find("01_decision").GetComponent<AudioSource>().volume);
        Assert.Equal("sound_off", GameObject.Find("VolumeButton").GetComponent<Image>().sprite.name);

        // Each button adds its panel under PanelMaker and the earlier ones stay open, so all four
        // are listed in press order; while they are open the banner flag is off.
        foreach (string button in new[] { "LegalButton", "HowtoButton", "SupportButton", "DataButton" }) Press(button);
        List<string> open = new List<string>();
        foreach (Transform panel in Front()) open.Add(panel.name);
        Assert.Equal(new[] { "LegalPanel(Clone)", "HowtoPanel(Clone)", "SupportPanel(Clone)", "DataPanel(Clone)" }, open);
        Assert.False(AdfurikunManager.instance.isShowBanner);

        // Console.Out is redirected to capture the "OpenURL:" lines written by the presses, then
        // restored before the assertions. The cache button is only required not to throw.
        TextWriter console = Console.Out;
        StringWriter opened = new StringWriter();
        Console.SetOut(opened);
        foreach (string button in new[] { "PrivacyButton", "QuestionButton", "TwitterButton", "CacheButton" }) Press(button);
        Console.SetOut(console);
        Assert.Contains("OpenURL: https://example.com/privacy", opened.ToString());
        Assert.Contains("OpenURL: https://example.com/contact", opened.ToString());
        Assert.Contains("OpenURL: https://example.com/news", opened.ToString());
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void AdsFailQuietlyAndThePlayCountCyclesByThree()
    {
        Host.LaunchToMain();
        AdfurikunManager ad = AdfurikunManager.instance;
        // In the host no ad is loaded, so both show calls must leave the ready flags false without
        // raising anything.
        ad.ShowMovieInterstitialAd();
        ad.ShowadfurikunMovieRewardAd();
        EngineHost.Frame();
        Assert.False(ad.isInterstitialReady);
        Assert.False(ad.isRewardReady);
        // C# evaluates array elements left to right, so the three calls return 1, 2, 0: a play
        // counter wrapping at three, starting from 0 after launch.
        Assert.Equal(new[] { 1, 2, 0 }, new[] { ad.InGameplay(), ad.InGameplay(), ad.InGameplay() });
        ad.ShowBannerAd(true);
        Assert.True(ad.GetComponent<AdfurikunUtility>().bannerShown);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void EscapeOnAndroidOpensTheEscapePanelOnlyWhenNoPanelIsOpen()
    {
        Host.LaunchToMain();
        // On the host's starting platform, Escape with no panel open opens EscapePanel. A second
        // Escape while it is open adds nothing, so the count stays 1.
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Frame();
        Assert.Equal("EscapePanel(Clone)", Front().GetChild(0).name);
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Frame();
        Assert.Equal(1, Front().childCount);

        // Unity destroys objects at the end of the frame, so one frame passes before the panel is
        // gone.
        Front().GetComponent<PanelMaker>().PushBackButton();
        EngineHost.Frame();
        // On iPhone, Escape opens nothing.
        EngineHost.SetPlatform(RuntimePlatform.IPhonePlayer);
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Frame();
        Assert.Equal(0, Front().childCount);
    }

    [Fact]
    public void TheHeaderFollowsTicketsAndShowsTheIDAndFrameRate()
    {
        Host.LaunchToMain();
        PurchasableCurrencyManager.instance.AddCurrency(3);
        EngineHost.Frame();
        Assert.Equal(PurchasableCurrencyManager.instance.currencyCount.ToString(), GameObject.Find("NyantikeGauge").GetComponentInChildren<Text>().text);
        Assert.Equal(GameManager.instance.userID.ToString(), TextOf("UserIDText"));
        // 31 frames give the FPS display time to sample, and the 59 to 61 range expects the host
        // to step at about 60 frames a second.
        EngineHost.Frames(31);
        Assert.InRange(float.Parse(TextOf("FpsText")), 59f, 61f);
    }

    // ---- the rules the jobs rest on ----

    [Fact]
    public void SaveIntReachesTheFileAtTheFrameEndAndABackupStandsInForAnEmptyKey()
    {
        string prefs = Host.Launch();
        // The write is deferred: the key is absent from the file until the frame ends.
        SaveData.instance.SaveInt("Coins", 9, true);
        Assert.DoesNotContain("Coins", File.ReadAllText(prefs));
        EngineHost.Frame();
        Assert.Contains("Coins", File.ReadAllText(prefs));

        // After DeleteKey, a plain load returns its default 0, while a load with the last argument
        // true falls back to the backup and still returns 9.
        SaveData.instance.DeleteKey("Coins");
        Assert.Equal(0, SaveData.instance.LoadInt("Coins"));
        Assert.Equal(9, SaveData.instance.LoadInt("Coins", 0, true));
    }

    [Fact]
    public void AllClearWipesTheSaveAtLaunch()
    {
        string prefs = Host.Launch();
        uint id = GameManager.instance.userID;
        EngineHost.Quit();

        // The test repeats the launch by hand so it can set allClear right after the private First
        // scene setup runs and before Scenes.Launch. The relaunch then counts as a first start and
        // issues a new ID.
        EngineHost.Reset();
        EngineHost.PrefsPath = prefs;
        Scenes.Register();
        // If First is renamed, GetMethod returns null and the scene callback throws on Invoke.
        MethodInfo first = typeof(Scenes).GetMethod("First", BindingFlags.NonPublic | BindingFlags.Static);
        EngineHost.AddScene(Scenes.FIRST, () => { first.Invoke(null, null); GameObject.FindObjectOfType<GameManager>().allClear = true; });
        Scenes.Launch();
        Assert.True(GameManager.instance.firstStartUp);
        Assert.NotEqual(id, GameManager.instance.userID);
    }

    [Fact]
    public void TheUserIDKeepsTheUpperDigitsOfTheFirstIDAndAddsThoseOfTheSecond()
    {
        Host.Launch();
        GameManager.instance.DestroyUserID();
        UserIDManager ids = new UserIDManager();
        // id1 is set by reflection to a ten-digit value. 1234567890 / 100000 = 12345 must survive
        // as the upper digits. uint.MaxValue / 100000 = 42949, so the lower five digits must stay
        // at or below 42949 to fit a uint.
        EngineHost.SetField(ids, "id1", 1234567890u);
        ids.CreateID(UserIDManager.IDNumber.ID2);
        Assert.Equal(12345u, ids.userID / 100000);
        Assert.InRange(ids.userID % 100000, 0u, uint.MaxValue / 100000);
        // A new UserIDManager reading the same ID shows that CreateID stores what it builds.
        Assert.Equal(ids.userID, new UserIDManager().userID);
    }

    [Fact]
    public void StaminaCatchesUpOnePointAFrameAndTheGaugeShowsTheOverflow()
    {
        Host.LaunchToMain();
        StaminaManager stamina = StaminaManager.instance;
        // Three spent from 5 leave 2. The deadline is moved 15 minutes into the past through the
        // recoverTime property.
        for (int i = 0; i < 3; i++) stamina.AddStamina(-1);
        typeof(StaminaManager).GetProperty("recoverTime").SetValue(stamina, DateTime.Now.AddMinutes(-15));
        // The points come back one per frame and not all at once: one frame gives 3, and after two
        // more frames the count is 4.
        EngineHost.Frame();
        Assert.Equal(3, stamina.staminaCount);
        Assert.False(StaminaGauge().GetChild(3).gameObject.activeSelf);
        EngineHost.Frames(2);
        Assert.Equal(4, stamina.staminaCount);

        Text time = StaminaGauge().Find("Time").GetComponent<Text>();
        // 4 + 4 = 8, which is 3 over the full 5, so the time slot shows "+3". 8 + 2000 = 2008, and
        // the display caps the overflow at "+999".
        stamina.AddStamina(4);
        EngineHost.Frame();
        Assert.Equal("+3", time.text);
        stamina.AddStamina(2000);
        EngineHost.Frame();
        Assert.Equal("+999", time.text);
    }

    [Fact]
    public void VolumesOutliveARestartAndAFadedBGMStops()
    {
        string prefs = Host.LaunchToMain();
        // A 0.5 s fade finishes within 40 frames, and the source's volume is put back to 1 after
        // it stops.
        AudioManager.instance.Stop("01_home", 0.5f);
        EngineHost.Frames(40);
        Assert.False(AudioManager.instance.IsPlayingBGM("01_home"));
        Assert.Equal(1f, GameObject.Find("01_home").GetComponent<AudioSource>().volume);   // ready to play again
        Press("OptionButton");
        Press("VolumeButton");
        // The quit comes right after muting, so the mute is persisted without an explicit save
        // call.
        EngineHost.Quit();

        Host.LaunchToMain(prefs);
        Assert.Equal(0f, GameObject.Find("01_home").GetComponent<AudioSource>().volume);
        Assert.Equal(0f, GameObject.Find("03_cancell").GetComponent<AudioSource>().volume);
        Press("OptionButton");
        Assert.Equal("sound_off", GameObject.Find("VolumeButton").GetComponent<Image>().sprite.name);

        // When muted, the fade starts from silence but still takes its full time: the music is
        // playing after 20 frames and stopped after 40.
        AudioManager.instance.Stop("01_home", 0.5f);
        EngineHost.Frames(20);
        Assert.True(AudioManager.instance.IsPlayingBGM("01_home"));
        Assert.Equal(0f, GameObject.Find("01_home").GetComponent<AudioSource>().volume);   // muted, it fades from silence
        EngineHost.Frames(20);
        Assert.False(AudioManager.instance.IsPlayingBGM("01_home"));
    }

    [Fact]
    public void SoundButtonsPlayTheirEffectAndSupportListsCounts()
    {
        Host.LaunchToMain();
        AudioSource decide = GameObject.Find("01_decision").GetComponent<AudioSource>(), cancel = GameObject.Find("03_cancell").GetComponent<AudioSource>();
        // Both sources are stopped first so that isPlaying reflects only the presses that follow.
        decide.Stop();
        cancel.Stop();
        Press("CancelButton");
        Assert.True(cancel.isPlaying);
        Assert.False(decide.isPlaying);
        Press("DecideButton");
        Assert.True(decide.isPlaying);

        CollectToyNum.instance.AddNum(ToyData.ToyID.TOY_002, 2);
        Press("OptionButton");
        Press("SupportButton");
        // The support panel lists the counts comma-separated, and the 2 added above appears in its
        // text.
        Assert.Equal("0,0,2,0,\n\n0,0,0,", TextOf("DataText"));
    }

    [Fact]
    public void AspectCameraLetterboxesEveryCameraOnLoad()
    {
        Host.LaunchToMain();
        // 720x1440 is taller than the target, so the view is letterboxed top and bottom. 1080x1440
        // is wider, so it is pillarboxed left and right. Both asserted pairs fit a 9:16 target:
        // 720/(9/16) = 1280, 1280/1440 = 0.889, and the margin (1-0.889)/2 = 0.056. Likewise
        // 1440×9/16 = 810, 810/1080 = 0.75, and the margin is 0.125.
        EngineHost.SetScreenSize(720, 1440);
        // Reloading the scene makes the camera rect be recomputed on load for the new screen size.
        GameManager.instance.ChangeScene("Main");
        EngineHost.Frame();
        Rect rect = GameObject.Find("Main Camera").GetComponent<Camera>().rect;
        Assert.Equal(0.056f, rect.y, 3);
        Assert.Equal(0.889f, rect.height, 3);

        EngineHost.SetScreenSize(1080, 1440);
        GameManager.instance.ChangeScene("Main");
        EngineHost.Frame();
        rect = GameObject.Find("Main Camera").GetComponent<Camera>().rect;
        Assert.Equal(0.125f, rect.x, 3);
        Assert.Equal(0.75f, rect.width, 3);
    }
}
