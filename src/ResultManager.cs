/*
 * Start reads the finished game from InGameManager, gives the fish to PlayerDataManager, updates
 * the saved high-score records when the score beats them, and adds to the saved total cat count.
 * Update then moves through three states. First the cat count follows cameraCatNum until every
 * result cat is on camera. Then score and fish count up over countTime. Finally, Finish shows the
 * final values and records whether a reward video is ready. Setting skipFlag jumps to Finish from
 * any state but END.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// リザルト画面
/// 終わったゲームの結果をInGameManagerから受け取り、お魚を渡してハイスコアをセーブし、
/// 猫が並んだあとで数字を数え上げて表示する
/// </summary>
public class ResultManager : MonoBehaviour
{
    public enum ResultState
    {
        RESULTSTATE_CAT,    //猫が並ぶ
        RESULTSTATE_SCORE,  //数字を数える
        RESULTSTATE_END,    //表示し終わった
    }

    [SerializeField] private Text nekoNumText;
    [SerializeField] private Text scoreText;
    [SerializeField] private Text fishText;
    [SerializeField] private Text highScoreText;
    //ハイスコア更新の表示
    [SerializeField] private GameObject newRecord;
    //動画パネルのプレハブ
    [SerializeField] private GameObject moviePanel;
    //数え上げる時間
    [SerializeField] private float countTime = 2.0f;

    [HideInInspector] public ResultState resultState;
    //全部すぐに表示する
    [HideInInspector] public bool skipFlag;
    //表示し終わった
    [HideInInspector] public bool EndFlag;
    //リワード動画が見られる
    [HideInInspector] public bool movieflag;
    //カメラに映った猫の数
    [HideInInspector] public int cameraCatNum;

    private int nekoNum;
    private long score;
    private int fishNum;
    private int resultNekoNum;
    private float time;

    void Start()
    {
        InGameManager inGameManager = InGameManager.instance;
        nekoNum = inGameManager.lastCatNum;
        score = inGameManager.lastScoreNum;
        fishNum = inGameManager.lastFishNum;
        //プレイヤー猫も含む
        resultNekoNum = inGameManager.ResultNekoList.Count;

        PlayerDataManager.instance.AddFish(fishNum);

        // The high score is stored as text and parsed as a long; a missing key gives "0".
        long highScore = long.Parse(SaveData.instance.LoadString(SaveData.HIGH_SCORE_KEY, "0"));
        // The check is strictly greater, so a tie neither counts as a new record nor overwrites
        // the saved cat count and play time.
        bool isNewRecord = score > highScore;
        if (isNewRecord)
        {
            highScore = score;
            SaveData.instance.SaveString(SaveData.HIGH_SCORE_KEY, score.ToString());
            SaveData.instance.SaveInt(SaveData.HIGH_SCORE_NEKO_KEY, nekoNum);
            SaveData.instance.SaveInt(SaveData.HIGH_SCORE_PLAYTIME_KEY, inGameManager.lastSecondsNum);
        }
        // The total is added on every result, whether or not the record was beaten.
        int totalNeko = SaveData.instance.LoadInt(SaveData.HIGH_SCORE_TOTAL_NEKO) + nekoNum;
        SaveData.instance.SaveInt(SaveData.HIGH_SCORE_TOTAL_NEKO, totalNeko);

        highScoreText.text = highScore.ToString();
        newRecord.SetActive(isNewRecord);

        resultState = ResultState.RESULTSTATE_CAT;
        // Starting at zero keeps the final numbers from appearing before the count-up.
        ShowValues(0, 0);
    }

    void Update()
    {
        if (skipFlag && resultState != ResultState.RESULTSTATE_END)
        {
            Finish();
            return;
        }

        switch (resultState)
        {
            case ResultState.RESULTSTATE_CAT:
                //画面に入った猫の数だけ数える
                ShowValues(cameraCatNum < nekoNum ? cameraCatNum : nekoNum, 0);
                if (cameraCatNum >= resultNekoNum)
                {
                    time = 0;
                    resultState = ResultState.RESULTSTATE_SCORE;
                }
                break;

            case ResultState.RESULTSTATE_SCORE:
                time += Time.deltaTime;
                // Ending through Finish shows the exact final values instead of one last truncated
                // partial frame.
                if (time >= countTime)
                {
                    Finish();
                }
                else
                {
                    // For example, with a countTime of 2 and time at 0.5, the rate is 0.25: a
                    // score of 1000 shows 250, and 9 fish show 2 after truncation.
                    ShowValues(nekoNum, time / countTime);
                }
                break;
        }
    }

    /// <summary>
    /// 全部表示して終わる
    /// </summary>
    private void Finish()
    {
        ShowValues(nekoNum, 1);
        resultState = ResultState.RESULTSTATE_END;
        EndFlag = true;
        // AdfurikunManager.instance must exist when the display finishes.
        movieflag = AdfurikunManager.instance.isRewardReady;
    }

    /// <summary>
    /// rate(0～1)の分だけスコアとお魚を表示する
    /// </summary>
    private void ShowValues(int neko, float rate)
    {
        nekoNumText.text = neko.ToString();
        // The multiplication is done in double, so large long scores keep their digits.
        scoreText.text = ((long)(score * (double)rate)).ToString();
        fishText.text = ((int)(fishNum * rate)).ToString();
    }

    /// <summary>
    /// 動画パネルを開く
    /// </summary>
    public void ResultMoviePanelCreate()
    {
        // The scene must contain an object named PanelMaker with a PanelMaker component.
        GameObject panelMakerObj = GameObject.Find("PanelMaker");
        panelMakerObj.GetComponent<PanelMaker>().CreatePanel(moviePanel, Vector2.zero);
    }
}
