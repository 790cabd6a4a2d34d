/*
 * Computes eased values: progress t/duration is mapped to a 0..1 rate through the chosen curve,
 * and then scaled by change and offset by start. Rate selects one formula per TYPE, and the bounce
 * curves build on OutBounce. The in, out and in-out variants mirror one another, so each curve
 * gives rate 0 at progress 0 and rate 1 at progress 1.
 */
using System;

namespace Easing
{
    /// <summary>
    /// イージング計算 (Robert Penner's easing equations)
    /// </summary>
    public class Easing
    {
        /// <summary>
        /// t: 経過時間, duration: 全体の時間, change: 変化量, start: 開始値
        /// </summary>
        public double calcEasing(double t, double duration, double change, double start, TYPE type)
        {
            // Example: t 1, duration 2, change 10, start 5, IN_QUAD gives x 0.5, rate 0.25 and
            // result 7.5. t is not clamped, so keeping it within 0..duration keeps the result
            // between start and start+change.
            return change * Rate(t / duration, type) + start;
        }

        /// <summary>
        /// 0～1の進み具合に対する変化の割合
        /// </summary>
        static double Rate(double x, TYPE type)
        {
            switch (type)
            {
                case TYPE.IN_QUAD: return x * x;
                case TYPE.OUT_QUAD: return -x * (x - 2);
                // Both halves meet at x 0.5 with rate 0.5; the second half is the first one
                // mirrored.
                case TYPE.IN_OUT_QUAD: return x < 0.5 ? 2 * x * x : 1 - Math.Pow(-2 * x + 2, 2) / 2;
                case TYPE.IN_CUBIC: return x * x * x;
                case TYPE.OUT_CUBIC: return Math.Pow(x - 1, 3) + 1;
                case TYPE.IN_OUT_CUBIC: return x < 0.5 ? 4 * x * x * x : Math.Pow(2 * x - 2, 3) / 2 + 1;
                case TYPE.IN_QUART: return Math.Pow(x, 4);
                case TYPE.OUT_QUART: return 1 - Math.Pow(x - 1, 4);
                case TYPE.IN_OUT_QUART: return x < 0.5 ? 8 * Math.Pow(x, 4) : 1 - Math.Pow(2 * x - 2, 4) / 2;
                case TYPE.IN_QUINT: return Math.Pow(x, 5);
                case TYPE.OUT_QUINT: return Math.Pow(x - 1, 5) + 1;
                case TYPE.IN_OUT_QUINT: return x < 0.5 ? 16 * Math.Pow(x, 5) : Math.Pow(2 * x - 2, 5) / 2 + 1;
                case TYPE.IN_SINE: return 1 - Math.Cos(x * Math.PI / 2);
                case TYPE.OUT_SINE: return Math.Sin(x * Math.PI / 2);
                case TYPE.IN_OUT_SINE: return -(Math.Cos(Math.PI * x) - 1) / 2;
                // 2^(10·(0−1)) is about 0.001 rather than 0, so x 0 is returned as exactly 0.
                case TYPE.IN_EXP: return x == 0 ? 0 : Math.Pow(2, 10 * (x - 1));
                // Without the check, x 1 would give about 0.999 instead of exactly 1.
                case TYPE.OUT_EXP: return x == 1 ? 1 : 1 - Math.Pow(2, -10 * x);
                case TYPE.IN_OUT_EXP:
                    if (x == 0 || x == 1) return x;
                    return x < 0.5 ? Math.Pow(2, 20 * x - 10) / 2 : (2 - Math.Pow(2, -20 * x + 10)) / 2;
                case TYPE.IN_CIRC: return 1 - Math.Sqrt(1 - x * x);
                case TYPE.OUT_CIRC: return Math.Sqrt(1 - (x - 1) * (x - 1));
                case TYPE.IN_OUT_CIRC:
                    return x < 0.5 ? (1 - Math.Sqrt(1 - 4 * x * x)) / 2 : (Math.Sqrt(1 - Math.Pow(2 * x - 2, 2)) + 1) / 2;
                // In-bounce mirrors out-bounce in time and value, so the bounces come at the
                // start.
                case TYPE.IN_BOUNCE: return 1 - OutBounce(1 - x);
                case TYPE.OUT_BOUNCE: return OutBounce(x);
                case TYPE.IN_OUT_BOUNCE: return x < 0.5 ? (1 - OutBounce(1 - 2 * x)) / 2 : (1 + OutBounce(2 * x - 1)) / 2;
                // LINEAR and any TYPE not listed above fall through to the unchanged progress.
                default: return x;//LINEAR
            }
        }

        static double OutBounce(double x)
        {
            // C# evaluates (x -= a) before the trailing x is read, so each branch computes
            // 7.5625·(x−a)²+c. Example: x 0.5 falls in the second branch and gives
            // 7.5625·(−0.04545)²+0.75 = 0.765625; x 1 ends at exactly 1.
            if (x < 1 / 2.75) return 7.5625 * x * x;
            if (x < 2 / 2.75) return 7.5625 * (x -= 1.5 / 2.75) * x + 0.75;
            if (x < 2.5 / 2.75) return 7.5625 * (x -= 2.25 / 2.75) * x + 0.9375;
            return 7.5625 * (x -= 2.625 / 2.75) * x + 0.984375;
        }
    }
}
