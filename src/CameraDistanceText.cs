using UnityEngine;
using UnityEngine.UI;

public class CameraDistanceText : MonoBehaviour
{
    public Text text;
    GameObject gObj;
    ZoomCamera2D zoomCamera2D;
    // Start is called before the first frame update
    void Start()
    {
        // The camera is looked up by name once. If it is missing or renamed, Update throws every
        // frame.
        gObj = GameObject.Find("Main Camera");
        zoomCamera2D = gObj.GetComponent<ZoomCamera2D>();
    }

    // Update is called once per frame
    void Update()
    {
        // The Text is fetched again each frame, which overwrites whatever was assigned in the
        // Inspector.
        text = GetComponent<Text>();
        text.text = zoomCamera2D.size.ToString();
    }


}
