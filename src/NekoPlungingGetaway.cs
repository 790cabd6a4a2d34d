/*
 * Passes the player's nearness to the stray cat this object belongs to. When an object tagged
 * Player enters this trigger, it sets PlungingGetawayfrag and Searchfrag on the root's NekoMotion;
 * on exit it clears only PlungingGetawayfrag. NekoMotion's StrayNekoUpdate times out Searchfrag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NekoPlungingGetaway : MonoBehaviour
{
    private void Start(){

    }

    public IEnumerator loop(){
        while (true){
            yield return null;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == "Player")
        {
            GameObject parentObj = transform.root.gameObject;
            NekoMotion nekoMotionCs = parentObj.GetComponent<NekoMotion>();
            nekoMotionCs.PlungingGetawayfrag = true;
            nekoMotionCs.Searchfrag = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if(collision.tag == "Player")
        {
            GameObject parentObj = transform.root.gameObject;
            NekoMotion nekoMotionCs = parentObj.GetComponent<NekoMotion>();
            nekoMotionCs.PlungingGetawayfrag = false;
        }
    }

}
