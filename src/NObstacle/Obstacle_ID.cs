namespace NObstacle
{
    public enum OBSTACLE_ID          //障害物のID
    {
        OBSTACLE_001,       //車
        OBSTACLE_002,       //木材
        OBSTACLE_003,       //看板
        OBSTACLE_004,       //布
        OBSTACLE_005,       //蛇
        OBSTACLE_006,       //柵
        OBSTACLE_007,       //子供
        OBSTACLE_008,       //イス
        OBSTACLE_009,       //牛
        /// <summary>
        /// Equals the number of real obstacles, so new obstacles go above it.
        /// </summary>
        OBSTACLE_MAX        //最大数取得
    };	
}
