/*
 * Builds the result-screen parade of collected cats. Awake copies the cat ids from InGameManager,
 * or fills test ids when testResult is on. Start creates one hidden object per id, shifts the
 * EndPos marker for each cat past the tenth, and shows the first cat. A per-frame coroutine then
 * activates every hidden object, placing it left of the start point and loading its sprite and
 * animator from NekoDataManager. The object and motion lists run in parallel, indexed like
 * ResultNekoList.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// リザルト画面猫リスト一覧の猫の生成処理
/// </summary>
public class ResultNekoFactory : MonoBehaviour {
    private int MaxNekoFactoryNum;				// 生成数の最大数
	[SerializeField] public GameObject NekoDataObj;
	[HideInInspector] public List<NekoData.NekoId> ResultNekoList = new List<NekoData.NekoId>();
    private List<GameObject> ResultNekoObjList = new List<GameObject>();
    private List<ResultNekoMotion> ResultNekoMotionList = new List<ResultNekoMotion>();
    private SpriteRenderer MainSpriteRenderer;                  // 猫画像
    private NekoAnimatorData nekoAnimatorDataCs;                // アニメーションデータ
    private Animator animator;
    private ResultNekoMotion motion;
    private GameObject endPos;                                  // 最終位置
    [SerializeField]private GameObject pool;                    // プールの位置

    // 猫が初期位置に生成される
    // 猫の大きさ幅
    private float startPosX = -7.0f;
    private float startPosY = 2.5f;
    private float nekoInterval = 1.5f;
    private float nekoIntervalSide = 1.5f;
    private float nekoIntervalVertical = 0.4f;

    // デバッグ用
    public bool testResult = false;
    public int testCatNum = 0;
    public NekoData.NekoId testNekoId = 0;

    /// <summary>
    /// 表示する猫リストの設定
    /// </summary>
    void Awake()
    {
        // デバッグ用
        if (testResult == true)
        {
            for (int i = 0; i < testCatNum; i++)
            {
                ResultNekoList.Add(testNekoId);
            }
        }
        else
        {
            // Copies the list so this screen keeps its own contents even if the source list
            // changes later.
            ResultNekoList = new List<NekoData.NekoId>(InGameManager.instance.ResultNekoList);
        }
    }

    /// <summary>
    /// モデルの初期設定
    /// </summary>
    void Start () {
		endPos = GameObject.Find ("EndPos");

        // The coroutine yields before its first SetNeko, so the object lists below are filled by
        // the time it reads them.
        StartCoroutine(loop());

        // モデル数の更新
        for (int i = 0; i < ResultNekoList.Count; i++)
        {
            GameObject newObj =  Instantiate(NekoDataObj, new Vector3(0f, 10f, 0f), Quaternion.identity);
            newObj.name = NekoDataObj.name + i;
            ResultNekoObjList.Add(newObj);
            ResultNekoMotion nekoMotion = newObj.GetComponent<ResultNekoMotion>();
            ResultNekoMotionList.Add(nekoMotion);
            newObj.SetActive(false);

            // 10匹目以降は最終位置をずらす
            if (i >= 10)
            {
                Vector3 newPos = endPos.transform.position;
                newPos.x = newPos.x - nekoIntervalSide;
                newPos.y = newPos.y - nekoIntervalVertical;
                endPos.transform.position = newPos;
            }
        }

        // 猫登場演出 生成
        if (ResultNekoList.Count > 0)
            Generation(0);
    }

    IEnumerator loop()
    {
        while (true)
        {
            yield return null;
            SetNeko();
        }
    }

    /// <summary>
    /// 登場演出させる猫の生成処理
    /// </summary>
    private void SetNeko()
    {
        // Every inactive object is reactivated and placed at its start position again. On the
        // first frame after Start this shows all cats after the first at once.
        for (int i = 0; i < ResultNekoList.Count; i++)
        {
            // 猫の画像がアクティブになっていました場合は、生成しない
            if (ResultNekoObjList[i].activeSelf == true)
            {
                continue;
            }
            
            // 猫を生成させる
            Generation(i);
        }
    }

    /// <summary>
    /// 登場演出させる猫の生成
    /// </summary>
    private void Generation(int i)
    {
        // 追加
        ResultNekoObjList[i].SetActive(true);

        // 座標を指定 
        ResultNekoObjList[i].transform.position = new Vector3(startPosX - (nekoInterval * i), startPosY, 0.0f);
        // motion, MainSpriteRenderer and animator are shared fields overwritten on each call and
        // only hold the most recent cat's components.
        motion = ResultNekoMotionList[i];
        motion.NekoNum = i;
        motion.MoveFlag = true;

        nekoAnimatorDataCs = NekoDataManager.instance.GetNekoAnimeData(ResultNekoList[i]);
        MainSpriteRenderer = ResultNekoObjList[i].GetComponent<SpriteRenderer>();
        MainSpriteRenderer.sprite = nekoAnimatorDataCs.spriteEnum;
        animator = ResultNekoObjList[i].GetComponent<Animator>();
        animator.runtimeAnimatorController = nekoAnimatorDataCs.animatorControllerEnum;        
    }
}
