/*
 * Declares the capsule rarity tiers and a three-state LUCKUP marker: NEW, LUCKUP or NONE.
 */
namespace Capsule
{
    /// <summary>カプセルのレアリティ</summary>
    public enum CAPSULE_RARITY
    {
        NOMAL,      //通常
        RARE,       //レア
        SRARE,      //超レア
        TUTORIAL,   //チュートリアル用(引けない)
    }

    public enum LUCKUP
    {
        NEW,
        LUCKUP,
        NONE,
    }
}
