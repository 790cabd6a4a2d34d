using UnityEngine;
using UnityEngine.UI;

public class NekoSpeedText : MonoBehaviour
{
    public Text text;
    GameObject gObj;
    NekoMotion nekoMotion;
    // Start is called before the first frame update
    void Start()
    {
        // Bound to the player cat found at Start; a player spawned later is not picked up.
        gObj = GameObject.Find("PlayerNeko");
        nekoMotion = gObj.GetComponent<NekoMotion>();
    }

    // Update is called once per frame
    void Update()
    {
        text = GetComponent<Text>();
        text.text = nekoMotion.speed.ToString();
    }


}
