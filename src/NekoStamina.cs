/*
 * Shows the player's dash gauge as the fill amount of this object's UI Image. It refreshes every
 * frame from NekoMotion.dashTime divided by the full gauge; for example, 2.5 of 5 seconds fills
 * half.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NekoStamina : MonoBehaviour
{
    private NekoData nekoDataCs;
    private NekoMotion nekoMotionCs;
    private Image staminaImage;

    private IEnumerator loop;

    void Start()
    {
        // Needs a scene object named PlayerNeko when Start runs.
        nekoDataCs = GameObject.Find("PlayerNeko").GetComponent<NekoData>();
        nekoMotionCs = GameObject.Find("PlayerNeko").GetComponent<NekoMotion>();
        staminaImage = GetComponent<Image>();
        loop = MainLoop();
        StartCoroutine(loop);
    }

    private IEnumerator MainLoop(){
        while(true){
            yield return null;
            staminaImage.fillAmount = 1f * nekoMotionCs.dashTime / (nekoDataCs.getStamina() + 1 + SkillManager.instance.StaminaUpValue);
        }
    }

}
