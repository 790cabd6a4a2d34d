/*
 * Mission enums: difficulty levels with NONE at 0 and EASY starting at 1, what a mission requires
 * of the player, and which reward category it grants.
 */
namespace Mission
{
    public enum DIFFICULTY
    {
        //難易度の列挙型
        DIFFICLUTY_NONE = 0,
        DIFFICULTY_EASY = 1,
        DIFFICULTY_NORMAL,
        DIFFICULTY_DIFFICULT,

    };
    public enum REQUIRE_CATEGORY
    {
        //以下はミッションの要求処理
        MISSION_GET_NEKO = 0,   //ねこをゲットする
        MISSION_GET_FISH,       //お魚を集める
        MISSION_GET_SCORE,      //ハイスコア
        MISSION_HEART_CONSUME,  //ハートの消費                 
    };

    public enum REWARD_CATEGORY
    {

        //以下はミッションの報酬を得る処理
        REWARD_FISH = 0,
        REWARD_HEART,
        REWARD_TICKET,
    };
}
