/*
 * Opens the capsule draw panels. A normal draw needs enough fish for CapsulePlaythingPrice[0], and
 * a rare draw needs enough of the purchasable currency for CapsulePlaythingPrice[1]. When the
 * player has enough, the draw panel opens on MiddlePanelMaker. Otherwise a shortage panel opens on
 * PanelMaker and is set up with the price. The list and pick-up banner panels open with no checks.
 */
using UnityEngine;

public class CapsuleButton : MonoBehaviour {

    [SerializeField]
    private GameObject NormalButton = null;
    [SerializeField]
    private GameObject RareButton = null;
    [SerializeField]
    private GameObject capsuleBanner = null;

    [SerializeField]
    private MiddlePanelMaker middlePnelMaker = null;
    [SerializeField]
    private PanelMaker PnelMaker = null;
    [SerializeField]
    private GameObject normalGatyaPanel = null;
    [SerializeField]
    private GameObject rareGatyaPanel = null;
    [SerializeField]
    private GameObject normalListTextPanel = null;
    [SerializeField]
    private GameObject rareListTextPanel = null;
    [SerializeField]
    private GameObject pickUpBannerPanel = null;
    /// <summary>
    /// Index 0 is the normal draw price and index 1 the rare one, so the array needs at least two
    /// entries.
    /// </summary>
    [SerializeField]
    [Space(5)]
    private int[] CapsulePlaythingPrice;

    public GameObject fishEmptyPlatePrefab;
    public GameObject nyantikeEmptyPanelPrefab;

    public void OpenNormalGatyaPanel()
    {
        if (PlayerDataManager.instance.isFishEnough(CapsulePlaythingPrice[0]))
        {
            middlePnelMaker.CreatePanel(normalGatyaPanel, Vector2.zero);
        }else
        {
            // The shortage prefab must carry EnoughChargesItemPanel, because its SetUp receives
            // the missing draw's price.
            GameObject go = PnelMaker.CreatePanel(fishEmptyPlatePrefab, Vector2.zero);
            go.GetComponent<EnoughChargesItemPanel>().SetUp(CapsulePlaythingPrice[0]);
        }
    }
    public void OpenRareGatyaPanel()
    {
        if (PurchasableCurrencyManager.instance.IsNyantikeEnough(CapsulePlaythingPrice[1]))
        {
            // The rare panel opens on the middle layer, the same as the normal one.
            middlePnelMaker.CreatePanel(rareGatyaPanel, Vector2.zero);
        }else
        {
            GameObject go = PnelMaker.CreatePanel(nyantikeEmptyPanelPrefab, Vector2.zero);
            go.GetComponent<EnoughChargesItemPanel>().SetUp(CapsulePlaythingPrice[1]);
        }
    }
    public void OpenNomalListTextPanel()
    {
        middlePnelMaker.CreatePanel(normalListTextPanel, Vector2.zero);
    }
    public void OpenRareListTextPanel()
    {
        middlePnelMaker.CreatePanel(rareListTextPanel, Vector2.zero);
    }
    public void OpenPickUpBannerPanel()
    {
        middlePnelMaker.CreatePanel(pickUpBannerPanel, Vector2.zero);
    }
}
