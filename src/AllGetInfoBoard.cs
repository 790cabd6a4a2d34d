/*
 * Closes this board by destroying its own game object.
 */
using UnityEngine;
using UnityEngine.UI;

public class AllGetInfoBoard : MonoBehaviour {



    public void PushBackButton()
    {
        //戻るボタン
        Destroy(gameObject);

    }



}
