/*
 * Adds the option controls to the main screen and builds the option panel prefab. MainOptions
 * finds the middle panel maker under the given canvas and makes the option button open a panel
 * from the prefab there. It also adds the sound object with decide and cancel buttons and the user
 * ID and frame rate texts. OptionPanel builds the support panel first, then the option panel that
 * refers to it and to the how-to, data and legal panels.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The main screen's options: the option panel with its how-to, support, legal and data panels,
/// the user ID, the frame rate and the sound buttons.
/// </summary>
public static partial class Scenes
{
    static partial void MainOptions(GameObject ui, bool tutorial)
    {
        MiddlePanelMaker maker = ui.transform.Find("MiddlePanelMaker").GetComponent<MiddlePanelMaker>();
        // The prefab is built once for each call of MainOptions, and each tap creates a panel from
        // it at Vector2.zero.
        GameObject option = OptionPanel();
        Button("OptionButton", ui, () => maker.CreatePanel(option, Vector2.zero));

        Audioset sound = Obj("Audioset", ui, typeof(Audioset)).GetComponent<Audioset>();
        // Decide plays sound effect 0 and cancel plays sound effect 1.
        Button("DecideButton", ui, () => sound.PlaySe(0));
        Button("CancelButton", ui, () => sound.PlaySe(1));
        Obj("UserIDText", ui, typeof(Text), typeof(UserIDText));
        Obj("FpsText", ui, typeof(Text), typeof(FpsMeasure));
    }

    /// <summary>The option panel prefab, opened by the option buttons of the main screen and the park.</summary>
    static GameObject OptionPanel()
    {
        GameObject support = Panel("SupportPanel", typeof(SupportPanel));
        Set(support.GetComponent<SupportPanel>(), "TimeText", Label("TimeText", support), "DataText", Label("DataText", support));

        GameObject option = Panel("OptionPanel", typeof(OptionPanel));
        OptionPanel panel = option.GetComponent<OptionPanel>();
        // The volume button is created inside this call and wired to panel.AudioControl. Its
        // sprites are sound_on at index 0 and sound_off at index 1.
        Set(panel, "volumuSwitchSprite", new[] { Blank("sound_on"), Blank("sound_off") }, "IDText", Label("IDText", option),
            "volumuButton", Button("VolumeButton", option, panel.AudioControl), "DataObj", Panel("DataPanel"),
            "howtoPanel", Panel("HowtoPanel"), "supportPanel", support, "specificPanel", Panel("LegalPanel"));
        panel.privacyPolicyURL = "https://example.com/privacy";
        panel.questionURL = "https://example.com/contact";
        panel.twetterURL = "https://example.com/news";
        Button("HowtoButton", option, panel.OpenHowtoPlay);
        Button("SupportButton", option, panel.OpenSupport);
        Button("LegalButton", option, panel.OpenLegalText);
        Button("DataButton", option, panel.PushDatButtom);
        Button("PrivacyButton", option, panel.OpenPrivacyPolicy);
        Button("QuestionButton", option, panel.OpenQuestionPage);
        Button("TwitterButton", option, panel.OpenTwetterPage);
        Button("CacheButton", option, panel.ClearCache);
        return option;
    }
}
