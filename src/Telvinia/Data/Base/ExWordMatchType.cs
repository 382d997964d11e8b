/*
 * Classifies each word position inside a matched run of words as leading, middle or trailing, and
 * tests the resulting flag values.
 */
using Telvinia.Component;
using System.Collections.Concurrent;
using System.Windows.Forms;

namespace Telvinia.Data.Base
{
    public static class ExWordMatchType
    {
        /// <summary>
        /// Every position gets mid; the first position also gets leading and the last gets
        /// trailing. For example, start 3 and count 2 give position 3 mid|leading and position 4
        /// mid|trailing, while count 1 gives the single word both flags.
        /// </summary>
        public static WordMatchType getType(int pos, int start, int count)
        {
            WordMatchType ret = WordMatchType.mid;

            if (pos == start)
            {
                ret |= WordMatchType.leading;
            }
            if (pos == start + count - 1)
            {
                ret |= WordMatchType.trailing;
            }
            return ret;
        }
        /// <summary>
        /// True only when every bit of other is set in wmt; extra bits in wmt do not matter.
        /// </summary>
        public static bool Covers(this WordMatchType wmt, WordMatchType other)
        {
            return (wmt & other) == other;
        }
        public static bool IsTrail(this WordMatchType wmt)
        {
            return wmt.Covers(WordMatchType.trailing);
        }
        public static bool IsLead(this WordMatchType wmt)
        {
            return wmt.Covers(WordMatchType.leading);
        }
    }
}
