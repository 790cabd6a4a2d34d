/*
 * Fills the ready panel with a cat's image, name, base-plus-growth stats and skill text, and sets
 * the "NekoNatukiGauge" fill from the saved Natuki value. Unlike the dictionary detail view, it
 * has no hidden state for uncollected cats.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReadyPanelDetail : MonoBehaviour
{
    [SerializeField]
    Image nekoImage;

    [SerializeField]
    private Text nekoName;

    [SerializeField]
    Text speed;
    [SerializeField]
    Text stamina;
    [SerializeField]
    Text charisma;
    [SerializeField]
    Text leaderSkill;
    [SerializeField]
    Text leaderText;

    public void SetUp(NekoData nekoData)
    {
        nekoImage.sprite = nekoData.GetImage();
        nekoName.text = nekoData.nekoName;

        int status = nekoData.getSpeed() + nekoData.getGrowthSpeed();

        speed.text = "スピード " + status;

        status = nekoData.getStamina() + nekoData.getGrowthStamina();

        stamina.text = "スタミナ " + status;

        status = nekoData.getCharisma() + nekoData.getGrowthCharisma();

        charisma.text = "カリスマ " + status;

        leaderSkill.text = "うちねこスキル:" + nekoData.nekoSkillData.skillName;

        leaderText.text = "説明:" + nekoData.nekoSkillData.skillIndex;

        // Found by name across the whole scene on each call, rather than through a serialized
        // reference.
        Image Natuki = GameObject.Find("NekoNatukiGauge").GetComponent<Image>();

        // The loaded value is written into the passed NekoData before the fill is computed.
        nekoData._natsuki = CollectNekoNumManager.instance.LoadNekoNatuki(nekoData.nekoId);

        Natuki.fillAmount = nekoData._natsuki / nekoData.natsukiLevel;
    }
}
