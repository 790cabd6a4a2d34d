/*
 * Builds the main screen's present menu and login bonus. The present row template, the all-get
 * panel and its info board become fields of the PresentMenuPanel, and a PresentButton on the
 * canvas opens that menu through the canvas's MiddlePanelMaker. The bonus's reward image starts
 * hidden with its Animator off. LoginBonusEnd is called separately, after the scene is up, and
 * relies on that image's active flag.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The main screen's presents: the present menu with its boards, and a login bonus.
/// </summary>
public static partial class Scenes
{
    static partial void MainPresents(GameObject ui, bool tutorial)
    {
        GameObject row = EngineHost.CreatePrefab("PresentObject");
        // Each row gets a PresentObject whose presentText is its Text child, plus a GetButton
        // child with its own GetPresentButton handler.
        Set(row.AddComponent<PresentObject>(), "presentText", Label("Text", row));
        GetPresentButton getOne = Obj("GetButton", row, typeof(GetPresentButton)).GetComponent<GetPresentButton>();
        Button("Button", getOne.gameObject, getOne.PushGetButton);

        GameObject allGet = Panel("AllGetPresentPanel", typeof(AllGetPresentPanel));
        Button("GetButton", allGet, allGet.GetComponent<AllGetPresentPanel>().PushAllGetButton);
        GameObject info = Panel("AllGetInfoBoard", typeof(AllGetInfoBoard));
        Button("OkButton", info, info.GetComponent<AllGetInfoBoard>().PushBackButton);

        // The menu carries a GetPresentButton as well, whose AllGetButton handles the menu's
        // AllGetButton.
        GameObject menu = Panel("PresentMenuPanel", typeof(PresentMenuPanel), typeof(GetPresentButton));
        Set(menu.GetComponent<PresentMenuPanel>(), "presentObjectPrefab", row, "content", Obj("Content", menu).transform, "allGetBoard", allGet, "getInfoBoard", info);
        Button("AllGetButton", menu, menu.GetComponent<GetPresentButton>().AllGetButton);

        // Canvas must have built ui first: without a MiddlePanelMaker child, Find returns null and
        // this line throws.
        MiddlePanelMaker maker = ui.transform.Find("MiddlePanelMaker").GetComponent<MiddlePanelMaker>();
        Button("PresentButton", ui, () => maker.CreatePanel(menu, Vector2.zero));

        GameObject bonus = Obj("LoginBonus", ui, typeof(Image), typeof(LoginBonusContets));
        GameObject reward = Obj("RewardImage", bonus, typeof(Image), typeof(Animator));
        // Hidden and not animating until the bonus plays. LoginBonusEnd reads activeSelf on this
        // object to tell whether it did.
        reward.GetComponent<Animator>().enabled = false;
        reward.SetActive(false);
        Set(bonus.GetComponent<LoginBonusContets>(), "animationImage", reward, "reward", Mission.REWARD_CATEGORY.REWARD_TICKET, "rewardNum", 5);
    }

    /// <summary>Frames through the fade; where the login bonus has played, the end of its animation, as its animation event sends it.</summary>
    public static void LoginBonusEnd()
    {
        // Runs at most 300 frames while FadeManager reports a fade, then two more frames before
        // looking for the bonus.
        for (int i = 0; i < 300 && FadeManager.instance.IsFade; i++) EngineHost.Frame();
        EngineHost.Frames(2);
        LoginBonusContets bonus = GameObject.FindObjectOfType<LoginBonusContets>();
        // With no LoginBonusContets in the scene, or its RewardImage still inactive, nothing is
        // sent.
        if (bonus != null && bonus.transform.Find("RewardImage").gameObject.activeSelf) bonus.SendContents();
    }
}
