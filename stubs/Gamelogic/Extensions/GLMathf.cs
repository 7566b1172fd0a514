// Stand-in for the extensions library's GLMathf (Gamelogic.Extensions): written from the project's callers.
using System;

namespace Gamelogic.Extensions
{
    /// <summary>
    /// Integer helpers that round toward negative infinity.
    /// </summary>
    public static class GLMathf
    {
        /// <summary>
        /// Floor division: Div(-1, 2) is -1, where -1 / 2 is 0.
        /// </summary>
        public static int Div(int m, int n)
        {
            if (n == 0)
            {
                throw new DivideByZeroException();
            }

            int quotient = m / n;
            if ((m % n != 0) && ((m < 0) != (n < 0)))
            {
                quotient--;
            }

            return quotient;
        }

        /// <summary>
        /// The remainder that goes with Div, so it has the sign of n: Mod(-1, 5) is 4.
        /// </summary>
        public static int Mod(int m, int n)
        {
            return m - n * Div(m, n);
        }
    }
}
