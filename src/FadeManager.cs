/*
 * Drives a full-screen Image on this object that fades between transparent and a solid colour; the
 * first instance survives scene loads. The start methods set colour, duration and direction, and
 * Update then steps alpha by elapsed time until the fade ends. A white fade-out, or a fade-out
 * still showing when a new scene loads, is followed by a fade-in of the same colour and duration
 * via returnFade.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 画面のフェード(黒、白)を管理するクラス
/// FADE_OUTは透明から色へ、FADE_INは色から透明へ変わる
/// </summary>
public class FadeManager : MonoBehaviour
{
    static FadeManager _instance = null;//インスタンス

    Image fadeImage;//画面を覆う画像(同じオブジェクトのImage)

    Color fadeColor = Color.black;//フェードの色
    Fade.FADE_TYPE fadeType = Fade.FADE_TYPE.FADE_IN;
    float fadeTime;//フェードにかける時間
    float nowTime;//経過時間
    /// <summary>
    /// Update reads this when a fade finishes and clears it before starting the fade-in, so the
    /// follow-up runs once.
    /// </summary>
    bool returnFade;//フェードアウトの後にフェードインするかどうか

    public static FadeManager instance
    {
        get { return _instance; }
    }

    /// <summary>
    /// フェード中かどうか
    /// </summary>
    public bool IsFade { get; private set; }

    /// <summary>
    /// パネルを開いた時に立て、閉じる時にフェードインで画面を戻すためのフラグ
    /// </summary>
    public bool FadeSet { get; set; }

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(gameObject);

            fadeImage = GetComponent<Image>();
            // The screen starts clear, which also turns off raycast blocking.
            SetAlpha(0f);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// 黒のフェード開始
    /// </summary>
    public void BlackFadeStart(float time, Fade.FADE_TYPE type)
    {
        FadeStart(Color.black, time, type);
        // Clearing the flag here also cancels a fade-in still pending from an earlier white fade.
        returnFade = false;
    }

    /// <summary>
    /// 白のフェード開始 (フェードアウトは終わると同じ時間で元に戻る)
    /// </summary>
    public void WhiteFadeStart(float time, Fade.FADE_TYPE type)
    {
        FadeStart(Color.white, time, type);
        returnFade = type == Fade.FADE_TYPE.FADE_OUT;
    }

    /// <summary>
    /// すぐに画面を黒くする
    /// </summary>
    public void BlackScreen()
    {
        // Stopping any running fade keeps Update from overwriting the solid black.
        IsFade = false;
        returnFade = false;
        fadeColor = Color.black;
        SetAlpha(1f);
    }

    void FadeStart(Color color, float time, Fade.FADE_TYPE type)
    {
        fadeColor = color;
        fadeTime = time;
        fadeType = type;
        nowTime = 0;
        IsFade = true;
        // A fade-out starts fully clear and a fade-in starts fully opaque, whatever was showing
        // before.
        SetAlpha(type == Fade.FADE_TYPE.FADE_OUT ? 0f : 1f);
    }

    void Update()
    {
        if (!IsFade)
        {
            return;
        }

        nowTime += Time.deltaTime;
        // Example: fadeTime 0.5 with 0.25 s elapsed gives rate 0.5. A zero or negative fadeTime
        // finishes in the first frame.
        float rate = fadeTime > 0 ? Mathf.Clamp(nowTime / fadeTime, 0f, 1f) : 1f;
        SetAlpha(fadeType == Fade.FADE_TYPE.FADE_OUT ? rate : 1f - rate);

        if (rate >= 1f)
        {
            IsFade = false;
            if (returnFade)
            {
                returnFade = false;
                // The fade-in reuses the colour and duration of the fade-out that just ended.
                FadeStart(fadeColor, fadeTime, Fade.FADE_TYPE.FADE_IN);
            }
        }
    }

    /// <summary>
    /// 黒くフェードアウトしたままシーンが変わったらフェードインする
    /// </summary>
    void OnLevelWasLoaded()
    {
        // The check is on direction only, so a white fade-out counts too.
        if (fadeType != Fade.FADE_TYPE.FADE_OUT)
        {
            return;
        }
        // A fade still running at load gets its fade-in once it completes; one already finished
        // but still visible starts its fade-in now.
        if (IsFade)
        {
            returnFade = true;
        }
        else if (fadeImage.color.a > 0f)
        {
            FadeStart(fadeColor, fadeTime, Fade.FADE_TYPE.FADE_IN);
        }
    }

    void SetAlpha(float alpha)
    {
        Color color = fadeColor;
        color.a = alpha;
        fadeImage.color = color;
        //透明な時はタッチを邪魔しない
        fadeImage.raycastTarget = alpha > 0f;
    }
}
