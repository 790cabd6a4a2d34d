/*
 * Slides a result-screen cat to the right while MoveFlag is set and parks it at a slot whose x
 * depends on NekoNum. An arriving cat sets ResultCamera.isSetUp, and each time the cat's renderer
 * becomes visible it adds one to ResultManager.cameraCatNum.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ResultNekoMotion : MonoBehaviour
{
    public float speed = 0.2f;
    private float maxPosX = 7f;
    private float maxPosY = 2.5f;
    private float nextPosX = 3f;
    private float nekoIntervalSide = 1.5f;
    private float nekoIntervalVertical = 0.4f;
    private ResultCamera resultCamera;
    private ResultManager resultManager;
    [HideInInspector] public bool MoveFlag;
    public float acceleration;
    [HideInInspector] public int NekoNum;
    [HideInInspector] public bool isSetUp;
    

    // Start is called before the first frame update
    void Start()
    {
        // loop yields before its first Move, so the references found below are set in time.
        StartCoroutine(loop());
        // Slot x example: with NekoNum 2 it is 7 - 1.5 * 2 = 4; NekoNum must be set before Start
        // runs.
        maxPosX -= nekoIntervalSide * NekoNum;
        resultCamera = GameObject.Find("Main Camera").GetComponent<ResultCamera>();
        resultManager = GameObject.Find("ResultManager").GetComponent<ResultManager>();
    }

    private IEnumerator loop(){
        while(true){
            yield return null;
            if(MoveFlag){
                Move();
            }
        }
    }

    private void Move(){
        Vector2 pos = transform.position;
        // speed is in units per frame and is not scaled by deltaTime.
        pos.x += speed;
        transform.position = pos;
        Vector3 posCheck = transform.TransformPoint(transform.position);
        if(transform.position.x >= maxPosX){
            // An overshoot snaps back to the slot, which also fixes y at maxPosY.
            transform.position = new Vector2(maxPosX , maxPosY);
            MoveFlag = false;
            // Any arriving cat sets it if it is not set already.
            if(!resultCamera.isSetUp){
                resultCamera.isSetUp = true;
            }
        }
    }

    /// <summary>
    /// Counts every time the renderer becomes visible to any camera, including repeat appearances.
    /// </summary>
    void OnBecameVisible() {
        resultManager.cameraCatNum++;
	}
}
