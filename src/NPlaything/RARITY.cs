/*
 * Five rarity levels starting at RARITY_ONE = 0, with RARITY_ALL last.
 */
namespace NPlaything
{
    /// <summary> レアリティ</summary>
    public enum RARITY
    {
        RARITY_ONE = 0,
        RARITY_TWO,
        RARITY_THREE,
        RARITY_FOUR,
        RARITY_FIVE,
        RARITY_ALL
    };	
}
