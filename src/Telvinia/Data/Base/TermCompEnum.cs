/*
 * Defines the two text sort directions for terms, a toggle between them and a mapping onto the
 * Windows Forms SortOrder enum.
 */
using  System.Windows.Forms;
namespace Telvinia.Data.Base
{
    public enum TermCompEnum
    {
        TextAscending,
        TextDescending,
    }

    public static class ExtTermCompEnum
    {
        /// <summary>
        /// Flips between the two directions, so calling it twice returns the starting value.
        /// </summary>
        public static TermCompEnum Next(this TermCompEnum e)
        {
            switch (e)
            {
                case TermCompEnum.TextAscending:
                    return TermCompEnum.TextDescending;
                case TermCompEnum.TextDescending:
                    return TermCompEnum.TextAscending;
                default:
                    throw null;
            }
        }
        public static SortOrder toWFSrt(this TermCompEnum e)
        {
            switch (e)
            {
                case TermCompEnum.TextAscending:
                    return SortOrder.Ascending;
                case TermCompEnum.TextDescending:
                    return SortOrder.Descending;
                // Any value outside the two directions maps to SortOrder.None, that is, unsorted.
                default: return SortOrder.None;
            }

        }
    }
}
