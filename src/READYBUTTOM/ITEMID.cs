/*
 * Seven item IDs, from SPEED_UP at 0 to TIME_UP at 6.
 */
namespace READYBUTTOM
{
    public enum ITEMID
    {
        SPEED_UP,
        STAMINA_UP,
        CHARISMA_UP,
        FISH_UP,
        GURD_UP,
        MATATABI_UP,
        TIME_UP
    }
}
