using UnityEngine;
using UnityEngine.UI;

public class FpsMeasure : MonoBehaviour
{
    int frameCount;
    float prevTime;

    public Text text;
    // Start is called before the first frame update
    void Start()
    {
        frameCount = 0;
        prevTime = 0.0f;
    }

    // Update is called once per frame
    void Update()
    {
        ++frameCount;

        // prevTime starts at 0, so the first reading covers the time since startup, not since this
        // object was created.
        float time = Time.realtimeSinceStartup - prevTime;

        // The shown value refreshes at most every half second of real time, so pausing or scaling
        // time does not affect it.
        if (time >= 0.5f)
        {
            text = GetComponent<Text>();
            // For example, 31 frames over 0.52 s reads as about 59.6.
            float fps = frameCount / time;
            text.text = fps.ToString();

            frameCount = 0;
            prevTime = Time.realtimeSinceStartup;
        }

    }


}
