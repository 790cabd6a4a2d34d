/*
 * Where a cat appears: in a capsule, in game, or nowhere.
 */
namespace Neko_enum
{
    /// <summary>ねこが表示される場所について</summary>
    public enum APPEARANCE
    {
        APPEARANCE_CAPSULE = 0,
        APPEARANCE_INGAME,
        APPEARANCE_NONE
    }
}
