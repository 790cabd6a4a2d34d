/*
 * Fills the dictionary detail view for one cat. A cat with a collected count of zero gets
 * placeholder text, blank stats, hidden gauges and a darkened image. A collected cat shows its
 * flavor text, base-plus-growth stats, skill, Natuki gauge and a two-part luck gauge built from
 * saved luck values. Each call ends with the first detail text visible, and ChangeDetailText
 * toggles between the two texts.
 */
using UnityEngine;
using UnityEngine.UI;

public class NekoDictionaryDatail : MonoBehaviour
{
    [SerializeField]
    Image nekoImage;

    [SerializeField]
    GameObject SecretImage;

    [SerializeField]
    private Text nekoName;

    [SerializeField]
    private Text nekoLuckLevel;

    [SerializeField]
    private GameObject nekoLuckGauge1;
    [SerializeField]
    private GameObject nekoLuckGauge2;

    [SerializeField]
    private Image nekoLuckGaugeBase1;
    [SerializeField]
    private Image nekoLuckGaugeBase2;

    [SerializeField]
    private Sprite[] nekoLuckGaugeImage;

    [SerializeField]
    private Text flaver1;
    [SerializeField]
    private Text speed;
    [SerializeField]
    private Text stamina;
    [SerializeField]
    private Text charisma;
    [SerializeField]
    private Text leaderSkill;
    [SerializeField]
    private Text leaderSkillDescription;

    [SerializeField]
    GameObject NatukiGageBase;

    [SerializeField]
    GameObject NatukiGage;

    [SerializeField]
    GameObject DetailText1;

    [SerializeField]
    GameObject DetailText2;


    public void SetUp(NekoData nekoData)
    {
        
        nekoImage.sprite = nekoData.GetImage();
        // Found by child name; its raycasts are turned off for uncollected cats so the flavor
        // button cannot be pressed.
        Image FlaverButtonImage = gameObject.transform.Find("FlaverChangeButton").GetComponent<Image>();
   
        nekoName.text = nekoData.nekoName;

        int patnum = CollectNekoNumManager.instance.LoadNekoNum(nekoData.nekoId);

        if (patnum == 0)
        {
            SecretImage.SetActive(true);

            flaver1.text = "ともだちになるまで、ナイショ!";
            speed.text = string.Empty;
            stamina.text = string.Empty;
            charisma.text = string.Empty;
            leaderSkill.text = string.Empty;
            leaderSkillDescription.text = string.Empty;
            NatukiGage.SetActive(false);
            NatukiGageBase.SetActive(false);

            nekoLuckLevel.text = string.Empty;
            nekoLuckGauge1.SetActive(false);
            nekoLuckGauge2.SetActive(false);

            // A dark grey tint with alpha unchanged.
            nekoImage.color = new Vector4(0.2f, 0.2f, 0.2f, 1.0f);

            FlaverButtonImage.raycastTarget = false;
        }
        else
        {
            SecretImage.SetActive(false);

            // FlavorText needs at least one entry for a collected cat.
            flaver1.text = nekoData.FlavorText[0].text;

            // Each stat is base plus growth; for example, speed 10 with growth speed 3 shows
            // "スピード:13".
            int status = nekoData.getSpeed() + nekoData.getGrowthSpeed();

            speed.text = "スピード:" + status;

            status = nekoData.getStamina() + nekoData.getGrowthStamina();

            stamina.text = "スタミナ:" + status;

            status = nekoData.getCharisma() + nekoData.getGrowthCharisma();

            charisma.text = "カリスマ:" + status;

            leaderSkill.text = "うちねこスキル :" + nekoData.nekoSkillData.skillName;

            leaderSkillDescription.text = "説明 :" + nekoData.nekoSkillData.skillIndex;

            NatukiGage.SetActive(true);
            NatukiGageBase.SetActive(true);

            Image Natuki = NatukiGage.GetComponent<Image>();

            nekoData._natsuki = CollectNekoNumManager.instance.LoadNekoNatuki(nekoData.nekoId);
            Natuki.fillAmount = nekoData._natsuki / nekoData.natsukiLevel;

           
            

            int level = CollectNekoNumManager.instance.LoadNekoLuckLevel(nekoData.nekoId);
            nekoLuckLevel.text = level.ToString();

            nekoLuckGauge1.SetActive(true);
            nekoLuckGauge2.SetActive(true);

            Image level1 = nekoLuckGauge1.GetComponent<Image>();
            Image level2 = nekoLuckGauge2.GetComponent<Image>();

            float nekoLuckGarge = CollectNekoNumManager.instance.LoadNekoLuckGarge(nekoData.nekoId);
            // kijyungarge is one fifth of luckLavelUp. Gauge 1 covers that first fifth and gauge 2
            // covers the remaining four fifths.
            float kijyungarge = (nekoData.luckLavelUp / 5.0f);

            // Sprites 0–3 are the normal look and indexes 4–7 are used at level 99, so the array
            // needs at least eight entries.
            nekoLuckGaugeBase1.sprite = nekoLuckGaugeImage[0];
            nekoLuckGaugeBase2.sprite = nekoLuckGaugeImage[1];
            level1.sprite = nekoLuckGaugeImage[2];
            level2.sprite = nekoLuckGaugeImage[3];

            // Level 99 forces both bars full with the alternate sprites, whatever the gauge value.
            if(level == 99)
            {
                level1.fillAmount = 1;
                level2.fillAmount = 1;

                nekoLuckGaugeBase1.sprite = nekoLuckGaugeImage[4];
                nekoLuckGaugeBase2.sprite = nekoLuckGaugeImage[5];
                level1.sprite = nekoLuckGaugeImage[6];
                level2.sprite = nekoLuckGaugeImage[7];
            }
            else if(level == 0 && nekoLuckGarge == 0)
            {
                // With a zero gauge, both bars show empty only at level 0; from level 1 up, the
                // next branch shows them full.
                level1.fillAmount = 0;
                level2.fillAmount = 0;
            }
            else if(level != 0 && nekoLuckGarge == 0)
            {
                level1.fillAmount = 1;
                level2.fillAmount = 1;
            }
            else if(nekoLuckGarge <= kijyungarge)
            {
                // For example, luckLavelUp 100 gives kijyungarge 20, so a gauge of 10 fills bar 1
                // to 0.5 and leaves bar 2 empty.
                level1.fillAmount = nekoLuckGarge / kijyungarge;
                level2.fillAmount = 0;
            }
            else
            {
                level1.fillAmount = 1;
                // For example, with kijyungarge 20 and a gauge of 60, bar 1 is full and bar 2
                // fills (60-20)/80 = 0.5.
                level2.fillAmount = (nekoLuckGarge - kijyungarge) / (kijyungarge * 4);
            }

            

            nekoImage.color = new Vector4(1f, 1f, 1f, 1f);

            FlaverButtonImage.raycastTarget = true;
        }

        // Reset on every call so a newly shown cat always opens on the first detail text.
        DetailText1.SetActive(true);
        DetailText2.SetActive(false);
    }

    public void ChangeDetailText()
    {
        if(DetailText1.activeSelf)
        {
            DetailText1.SetActive(false);
            DetailText2.SetActive(true);
        }
        else
        {
            DetailText1.SetActive(true);
            DetailText2.SetActive(false);
        }

        AudioManager.instance.PlaySE("page09", false);
    }
}
