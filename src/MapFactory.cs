/*
 * In Awake, fills an xCount by yCount grid with random picks from mapGameObject, placing them row
 * by row from (xPos, yPos) rightwards and downwards.
 */
using UnityEngine;
// ファクトリーパターン

public class MapFactory : MonoBehaviour
{
    public GameObject[] mapGameObject;

    public float xSize = 40;
    public float ySize = 35;

    public float xPos = -275;
    public float yPos = 275;

    public int xCount = 12;
    public int yCount = 12;

    void Awake()
    {
        int cnt = xCount * yCount;

        for (int i = 0; i < cnt; i++)
        {
            // 生成するゲームオブジェクトを
            // リストからランダムに
            int obstacleNum = Random.Range(0, mapGameObject.Length);

            //HomeのXY位置を指定（敷き詰め）
            float x = (xSize * (i % xCount));
            // Integer division gives the row: with xCount 12, i = 13 lands at column 1, row 1,
            // which is position (-235, 240).
            float y = (ySize * (i / xCount));

            // 地形用のインスタンスを生成
            GameObject mass = Instantiate(mapGameObject[obstacleNum], new Vector3(xPos + x, yPos - y), Quaternion.identity) as GameObject;

            // インスタンスの名前をリストから
            // 取得した名前に設定
            mass.name = mapGameObject[obstacleNum].name;
        }
    }
}
