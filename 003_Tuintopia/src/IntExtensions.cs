using System;
using System.Numerics;

namespace Tuintopia
{
    static class IntExtensions
    {
        /// <summary>
        /// Number of set bits, so each shared type or side in a masked value counts one point.
        /// </summary>
        public static int CountSetBits(this int value)
        {
            return BitOperations.PopCount((uint)value);
        }
    }
}
