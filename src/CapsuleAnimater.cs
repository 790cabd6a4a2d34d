/*
 * Public hooks for the capsule draw presentation. Each Gatya method plays one named sound effect.
 * Repaper swaps the background sprite. Result reveals the effect, prize and flare objects, then
 * replaces the draw-start music with a looping result theme.
 */
using UnityEngine;
using UnityEngine.UI;


public class CapsuleAnimater : MonoBehaviour {

    [SerializeField]
    private GameObject ResultEffect = null;
    [SerializeField]
    private GameObject ResultPlaything = null;
    [SerializeField]
    private Image BgImage = null;
    [SerializeField]
    private Sprite BgChange = null;
    [SerializeField]
    private GameObject Bg_Flare = null;
    public void GatyaStandBy()
    {
        AudioManager.instance.PlaySE("gachastandby");
    }
    public void GatyaLever()
    {
        AudioManager.instance.PlaySE("gachalever");
    }
    public void GatyaLotteryOne()
    {
        AudioManager.instance.PlaySE("gachalotteryone");
    }
    public void GatyaLotteryTwo()
    {
        AudioManager.instance.PlaySE("gachalotterytwo");
    }
    public void GatyaLotteryThree()
    {
        AudioManager.instance.PlaySE("gachalotterythree");
    }
    public void Repaper()
    {
        BgImage.sprite = BgChange;
    }
    public void Result()
    {
        ResultEffect.SetActive(true);
        ResultPlaything.SetActive(true);
        Bg_Flare.SetActive(true);
        // The start music is stopped at once, with no fade, before the result theme loops.
        AudioManager.instance.Stop("08_gacha_start");
        AudioManager.instance.PlayBGM("03_gacha_result",true);
    }

}
