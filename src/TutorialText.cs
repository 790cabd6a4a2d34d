/*
 * Fades a tutorial text image in, from transparent to its own colour at full alpha, over a given
 * time. StartText records the colour, sets alpha to zero and starts the Loop coroutine. isFade is
 * true while fading, and used becomes true once alpha reaches 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TutorialText : MonoBehaviour {

    //文字のアルファ値変更用の変数
    float red, green, blue, alpha;
    //時間の経過を格納する変数
    float currentTime = 0;
    //テキストの出現に行けるタイム
    float fadeTime;
    //コルーチンを入れる変数
    IEnumerator loop;
    //イメージコンポーネント格納変数
    Image image;

    //テキストが出てくるかのフラグ
    public bool isFade;
    //テキストが出終わったかのフラグ
    public bool used;

    [SerializeField]
    public GameObject clearImage;

    public void Set() {

    }

    /// <summary>
    /// フェードのコルーチン
    /// </summary>
    IEnumerator Loop(float time)
    {
        while(true)
        {
            yield return null;

            //Mathf.Lerpは
            //第1引数から第2引数に向かって第3引数の分、値を変化させてくれる
            alpha = Mathf.Lerp(0, 1, (currentTime / time));
            //imageのリアルタイムで値を変化させる
            image.color = new Color(red, green, blue, alpha);

            // Lerp clamps the fraction, so alpha reaches exactly 1 once currentTime reaches time;
            // with time 1 at 60 frames per second that is about the 61st frame, since time is
            // added after the check.
            if(alpha >= 1)
            {
                currentTime = 0;
                isFade = false;
                StopCoroutine(loop);
                used = true;
            }
            //deltatimeは一周にかかった時間が入ってる
            //つまり一秒ごとに加算されていく
            currentTime += Time.deltaTime;

        }
    }

    /// <summary>
    /// テキストの出現を行う
    /// </summary>
    /// <param name="time"></param>
    public void StartText(float time) {
        // The image's own RGB is read each time, so the fade ends at that colour while only alpha
        // is animated; StartText must run before Loop because Loop uses image.
        image = gameObject.GetComponent<Image>();
        red = image.color.r;
        green = image.color.g;
        blue = image.color.b;
        alpha = image.color.a;

        image.color = new Color(red, green, blue, 0);

        isFade = true;

        loop = Loop(time);
        StartCoroutine(loop);
    }

    //クリア画像の表示
    public void Clear()
    {
        clearImage.SetActive(true);
    }
}
