/*
 * Picks missions one at a time without repeats. The coroutine waits for InGameManager.IsSetUp,
 * then from the next frame runs MainUpdate, which only acts in RUN mode. There timeleft counts
 * down, and once it reaches zero while On is true and fewer than MissionMax are cleared, one
 * unused index is drawn. Its object is activated, all others are deactivated, and On is cleared,
 * so no further pick happens until On is set true again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
// ランダムミッション生成を行います
public class MissionFactory : MonoBehaviour
{
    [SerializeField] private GameObject[] MissionDataObj = null;//インスペクターで、ミッションを設定
    [HideInInspector] public bool isSetUp;
    InGameManager inGameManagerCs;
    private IEnumerator loop;
    [HideInInspector] public int clearNum;  //ミッションの達成数
    public int MissionMax;                  //ミッションの最大数
    [HideInInspector] public bool On = true;//家を表示する
    List<int> MissionNumList = new List<int>();
    [HideInInspector] public float timeleft = 1.0f;					// カウント

    void Awake()
    {
        inGameManagerCs = GameObject.Find("InGameManager").GetComponent<InGameManager>();
        // The pool holds indices 0 to MissionMax-1, which are matched against MissionDataObj
        // positions.
        for (int i = 0; i < MissionMax; i++)
        {
            MissionNumList.Add(i);
        }

    }

    // Start is called before the first frame update
    void Start()
    {
        loop = Loop();
        StartCoroutine(loop);
    }

    private IEnumerator Loop()
    {
        while (true)
        {
            yield return null;
            //初回&待機時からPlayerの姿が現れたら
            if (isSetUp == true)
            {
                MainUpdate();
            }
            else if(inGameManagerCs.IsSetUp == true)
            {
                isSetUp = true;
            }
        }
    }
    void MainUpdate()
    {
        //ポーズ中は動かない
        if (InGameManager.instance.MODE != InGameManager.INGAMEMODE.RUN)
        {
            return;
        }

        //毎秒減少処理
        timeleft -= Time.deltaTime;


        //最初の一回目
        if (On == true && clearNum < MissionMax)
        {
            // timeleft is not reset here and keeps falling, so once On becomes true again the next
            // pick comes on the next running frame.
            if (timeleft <= 0.0f)
            {
                //同一のものは選出しない
                GameManager.instance.RandomInit();
                var rand = Random.Range(0, MissionNumList.Count);
                var randNum = MissionNumList[rand];
                for(int i = 0;i< MissionDataObj.Length;i++)
                {
                    if(i == randNum)
                    {
                        MissionDataObj[i].SetActive(true);
                        MissionNumList.Remove(randNum);
                    }
                    else
                    {
                        MissionDataObj[i].SetActive(false);
                    }
                }
                On = false;
            }
        }
    }
}
