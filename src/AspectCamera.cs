/*
 * Forces every camera in the scene to draw into the same centred rectangle, so the picture keeps a
 * fixed target aspect. The image is letterboxed or pillarboxed to match. One persistent instance
 * does this in Awake and again after each scene load.
 */
using UnityEngine;

/// <summary>
/// カメラの描写域を調整する。
/// シーン内の全カメラに同じ描画矩形を設定する
/// </summary>
public class AspectCamera : MonoBehaviour {

    /// <summary>
    /// When true, targetWidth and targetHeight are used as given; when false, they are swapped for
    /// landscape.
    /// </summary>
    [SerializeField]
    private bool portrate;

    [SerializeField]
    private float targetWidth = 720.0f;

    [SerializeField]
    private float targetHeight = 1280f;

    private static AspectCamera _instance = null;

    public static AspectCamera instance
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {
        if(instance != null)
        {
            // A later copy removes itself before touching any camera, so only the persistent
            // instance sets rectangles.
            Destroy(this.gameObject);
            return;
        }

        _instance = this;
        DontDestroyOnLoad(this.gameObject);

        this.SetAspect();
        
    }


    void SetAspect()
    {

        //縦横比
        float width = portrate ? targetWidth : targetHeight;
        // With the defaults, portrait gives 720 by 1280 (aspect 0.5625), and landscape gives 1280
        // by 720.
        float height = portrate ? targetHeight: targetWidth;

        // Only cameras present at this moment are adjusted; cameras from a newly loaded scene are
        // handled when OnLevelWasLoaded runs this again.
        Camera[] target = GameObject.FindObjectsOfType<Camera>();

        if (target != null)
        {

            //矩形を計算
            Rect rectantgle = CalcAspect(width, height);

            //全て同じにする。
            foreach (Camera temp in target)
            {
                temp.rect = rectantgle;
            }
        }
    }

    //リクエストされた縦横比から、描画矩形を計算
    Rect CalcAspect(float width,float height)
    {
        //端末の縦横比を計算
        float targetAspect = width / height;
        float deviceAspect = (float)Screen.width / (float)Screen.height;
        // A ratio of device aspect to target aspect. Below 1 the device is narrower than the
        // target, and above 1 it is wider.
        float scaleheight = deviceAspect / targetAspect;

        Rect rect = new Rect(0.0f, 0.0f, 1.0f, 1.0f);

        // Narrower device: full width and reduced height, centred vertically. At 1080 by 2340,
        // deviceAspect is 0.4615 and scaleheight is 0.8205, so y is 0.0897 and height is 0.8205.
        if(1.0f > scaleheight)
        {
            rect.x = 0.0f;
            rect.width = 1.0f;
            rect.y = (1.0f - scaleheight) * 0.5f;
            rect.height = scaleheight;
        }
        else
        {
            // Wider device: the ratio is inverted to get a width fraction. At 1536 by 2048 the
            // ratio is 1.333, which becomes 0.75, giving x 0.125 and width 0.75.
            scaleheight = 1f / scaleheight;
            rect.x = (1.0f - scaleheight) * 0.5f;
            rect.width = scaleheight;
            rect.y = 0.0f;
            rect.height = 1.0f;
        }

        return rect;
    }

    //シーンが移り変わった時に呼ばれる
    void OnLevelWasLoaded()
    {
        this.SetAspect();
    }
}
