// Stand-in for the chUtils utility library, which no registry serves: only the members that
// evvoria calls, written from those calls.
using System;

namespace chUtils
{
    public static class MathExtentions
    {
        public static double Sqrt(double value)
        {
            return Math.Sqrt(value);
        }

        public static double Squared(double value)
        {
            return value * value;
        }
    }
}
