using UnityEngine;
using UnityEngine.UI;

public class NekoCountText : MonoBehaviour
{
    public Text text;
    GameObject gObj;
    NekoMotion nekoMotion;
    GameObject InGMGameObject;
    InGameManager inGameManagerCs;
    // Start is called before the first frame update
    void Start()
    {
        // Found by name once; if the manager is absent, Update throws.
        InGMGameObject = GameObject.Find("InGameManager");
        inGameManagerCs = InGMGameObject.GetComponent<InGameManager>();
    }

    // Update is called once per frame
    void Update()
    {
        text = GetComponent<Text>();
        // Shows one less than the list size: three entries display as 2, and an empty list
        // displays -1.
        int NekoCount = inGameManagerCs.NekoList.Count - 1;
        text.text = NekoCount.ToString();
    }


}
