using System;
using System.Collections.Generic;
using System.Linq;

namespace Telvinia.Component
{
    public static class ExMath
    {
        /// <summary>part as a percentage of total (0 for an empty total)</summary>
        public static int GetPerc(int total, int part) { return total == 0 ? 0 : part * 100 / total; }

        public static double GetPerc(double total, double part) { return total == 0 ? 0 : part * 100 / total; }

        public static int Max(int[] vals) { return vals.Max(); }

        public static int Clamp(int v, int min, int max) { return Math.Max(min, Math.Min(max, v)); }

        /// <summary>
        /// Every run of 1 to maxLen continuous positions among count positions, as (start, length).
        /// </summary>
        public static IEnumerable<KeyValuePair<int, int>> getSectionIndicesLen(int count, int maxLen)
        {
            for (int start = 0; start < count; start++)
            {
                for (int len = 1; len <= maxLen && start + len <= count; len++)
                {
                    yield return new KeyValuePair<int, int>(start, len);
                }
            }
        }
    }
}
