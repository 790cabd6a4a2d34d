/*
 * Toggles a paid option on the ready screen. Selecting it spends needFish fish and swaps to the
 * selected sprite, and pressing it again refunds them. Each instance adds itself to
 * SkillManager.readyButtoms on Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReadyButtom : MonoBehaviour
{

    [SerializeField]
    private  Sprite[] m_Sprite;

    public READYBUTTOM.ITEMID id;

    

    [SerializeField]
    private Sprite text;
    [SerializeField]
    GameObject boardtext;


    public bool IsSelect { get; private set; }

    [SerializeField]
    public int needFish;

    [SerializeField]
    public float value;

    // Start is called before the first frame update
    void Start()
    {
        IsSelect = false;
        gameObject.GetComponent<Image>().sprite = m_Sprite[0];
        SkillManager.readyButtoms.Add(this);

    }

    public void PushButtom()
    {
        if (IsSelect)
        {
            PlayerDataManager.instance.AddFish(needFish);
            IsSelect = false;
            gameObject.GetComponent<Image>().sprite = m_Sprite[0];
        }
        else
        {
            int totalfish;
            totalfish = PlayerDataManager.instance.fishNum;
            // The cost may use every fish. With 50 fish and needFish 50 the result is 0, so the
            // purchase goes through; with 30 fish it is -20, so an error panel for 50 is shown
            // instead.
            if ((totalfish - needFish) < 0)
            {
                //おさかな足りないよ
                HeaderManager head = GameObject.Find("Header").GetComponent<HeaderManager>();
                head.MakeErrorNyantikeTradePanel(needFish);
                // Returning here leaves the selection and the board sprite unchanged.
                return;
            }
            else
            {
                PlayerDataManager.instance.SubFish(needFish);
                IsSelect = true;
                gameObject.GetComponent<Image>().sprite = m_Sprite[1];
            }
           

        }
        boardtext.GetComponent<Image>().sprite = text;
    }
}
