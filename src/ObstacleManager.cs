/*
 * Keeps one persistent instance that builds a lookup from obstacle ID to the ObstacleData
 * component on each prefab in obstacleList. Any later instance destroys its own GameObject in
 * Awake.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 障害物のデータ(カタログ)を管理するクラス
/// シングルトン
/// </summary>
public class ObstacleManager : MonoBehaviour
{
    static ObstacleManager _instance = null;//インスタンス

    public static ObstacleManager instance
    {
        get { return _instance; }
    }

    //障害物データゲームオブジェクト配列
    [SerializeField] private GameObject[] obstacleList;

    //障害物のデータリスト
    private Dictionary<NObstacle.OBSTACLE_ID, ObstacleData> obstacleDatas;

    void Awake()
    {
        if (_instance != null)
        {
            Destroy(gameObject);
            return;
        }
        _instance = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// 初期設定(一度だけ)
    /// </summary>
    public void SetUp()
    {
        // The dictionary is built only by the first call; later calls return at once.
        if (obstacleDatas != null)
        {
            return;
        }

        obstacleDatas = new Dictionary<NObstacle.OBSTACLE_ID, ObstacleData>();
        for (int i = 0; i < obstacleList.Length; i++)
        {
            ObstacleData data = obstacleList[i].GetComponent<ObstacleData>();
            // Dictionary.Add throws on a repeated key, so each prefab in obstacleList must carry a
            // distinct obstacleID.
            obstacleDatas.Add(data.obstacleID, data);
        }
    }
}
