/*
 * Names the two fade directions, fade-in and fade-out.
 */
namespace Fade
{
    public enum FADE_TYPE
    {
        FADE_IN,
        FADE_OUT,
    }
}
