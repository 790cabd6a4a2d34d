/*
 * Steps a park camera between the preset sizes in zoomSize and eases each change over duration
 * seconds. ZoomIn or ZoomOut moves sizeIndex and records the start size and the change.
 * StartEasing must then be called to begin the tween. While it runs, two RectTransforms are
 * resized in proportion to the camera size.
 */
using UnityEngine;

public class ZoomCameraInPark : MonoBehaviour
{

    private Camera _camera;
    [SerializeField]
    private int sizeIndex;
    private float startValue;
    private float targetValue;
    [SerializeField]
    private Easing.TYPE easetype;
    //ズームするサイズの選択肢
    [SerializeField]
    private float[] zoomSize = null;
    //trueならズームする
    private bool isZoom;
    //ズームが終わるまでの時間
    [SerializeField]
    private float duration = 0.5f;
    /// <summary>
    /// Elapsed tween time, reset by StartEasing and capped at duration.
    /// </summary>
    private float nowTime;

    //カメラの大きさからRectのサイズを決定するための情報
    [SerializeField]
    private Vector2 rectSize;
    [SerializeField]
    RectTransform transBG;
    [SerializeField]
    RectTransform transPrev;

    public float size = 10f;
    private float sizeChange = 0.01f;

    void Start()
    {
        _camera = GetComponent<Camera>();

        _camera.orthographicSize = size;
        startValue = size;
        // Rects are scaled by size divided by 5, so a size of 10 makes them twice rectSize.
        float mag = size / 5;
        Vector2 rectChangeSize = new Vector2(rectSize.x * mag, rectSize.y * mag);
        transBG.sizeDelta = rectChangeSize;
        transPrev.sizeDelta = rectChangeSize;
    }

    void Update()
    {
        // Applied every frame, even when not zooming, so writes to the public size also take
        // effect.
        _camera.orthographicSize = size;
        if (!isZoom) return;
        Easing.Easing easeing = new Easing.Easing();
        nowTime += Time.deltaTime;
        // Capping at duration makes the last frame use the end time, and then zooming stops.
        if(nowTime > duration)
        {
            nowTime = duration;
            isZoom = false;
        }
        // The easing result is added to startValue, while targetValue holds the full change from
        // startValue to the chosen preset.
        float reSetSize = (float)easeing.calcEasing(nowTime, duration, targetValue, 0d, easetype);
        size = startValue + reSetSize;
        float mag = size / 5;
        Vector2 rectChangeSize = new Vector2(rectSize.x * mag, rectSize.y * mag);
        transBG.sizeDelta = rectChangeSize;
        transPrev.sizeDelta = rectChangeSize;
    }

    public bool ZoomIn()
    {
        // At index 0 nothing changes and false is returned.
        if(sizeIndex - 1 >= 0)
        {
            SetZoomCamera(sizeIndex - 1);
            sizeIndex--;
            return true;
        }
        else
        {
            return false;
        }
    }

    public bool ZoomOut()
    {
        // At the last preset nothing changes and false is returned.
        if(sizeIndex + 1 < zoomSize.Length)
        {
            SetZoomCamera(sizeIndex + 1);
            sizeIndex++;
            return true;
        }
        else
        {
            return false;
        }
    }

    public void SetZoomCamera(int index)
    {
        startValue = size;
        // Example: a current size of 10 and a preset of 15 give a change of 5, starting from 10.
        targetValue = zoomSize[index] - startValue;
    }

    public void StartEasing()
    {
        // Without this call, a zoom set up by ZoomIn or ZoomOut records its target but the camera
        // never moves.
        isZoom = true;
        nowTime = 0.0f;
    }

}
