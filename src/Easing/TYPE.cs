/*
 * Lists easing curve kinds: quad, cubic, quart, quint, sine, exponential, circular and bounce,
 * each in in, out and in-out forms, followed by linear.
 */
namespace Easing
{
    public enum TYPE
    {
        IN_QUAD,
        OUT_QUAD,
        IN_OUT_QUAD,
        IN_CUBIC,
        OUT_CUBIC,
        IN_OUT_CUBIC,
        IN_QUART,
        OUT_QUART,
        IN_OUT_QUART,
        IN_QUINT,
        OUT_QUINT,
        IN_OUT_QUINT,
        IN_SINE,
        OUT_SINE,
        IN_OUT_SINE,
        IN_EXP,
        OUT_EXP,
        IN_OUT_EXP,
        IN_CIRC,
        OUT_CIRC,
        IN_OUT_CIRC,
        IN_BOUNCE,
        OUT_BOUNCE,
        IN_OUT_BOUNCE,
        LINEAR
    }
}
