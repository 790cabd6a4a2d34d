/*
 * Runs first-scene setup once. It initialises the toy data, the obstacle data and the random
 * state, waits four seconds, starts a two-second black fade-out, and marks setup done 1.9 seconds
 * later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FirstSceneManager : MonoBehaviour
{
    [HideInInspector]
    public bool isSetUp = false;
    [HideInInspector]
    public bool looked;

    float lookTime;
    IEnumerator loop;

    void Start()
    {
        if (!isSetUp)
        {
            ToyDataManager.instance.SetUp();

            ObstacleManager.instance.SetUp();

            lookTime = 0;
            looked = false;
            loop = Loop();
            StartCoroutine(loop);
            GameManager.instance.RandomInit();
        }
    }

    public IEnumerator Loop()
    {
        while (true)
        {
            yield return null;

            if (lookTime < 4.0f)
            {
                lookTime += Time.deltaTime;
            }
            else if (!looked)
            {
                //シーンチェンジへ
                FadeManager.instance.BlackFadeStart(2.0f, Fade.FADE_TYPE.FADE_OUT);
                looked = true;
                // Invoke finds the method by its name string, so renaming SetUpTrue breaks it
                // without a compile error. The 1.9 s delay sets the flag just before the 2.0 s
                // fade finishes.
                Invoke("SetUpTrue", 1.9f);
            }
        }
    }

    public void SetUpTrue()
    {
        isSetUp = true;
    }
}
