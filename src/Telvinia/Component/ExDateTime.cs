using System;

namespace Telvinia.Component
{

    public static class ExDateTime
    {
		/// <summary>
        /// ToString as year-month-day with dashes.
        /// </summary>
        public static string exFmtTBX(this DateTime dt)
        {
            return dt.ToString("yyyy-MM-dd");
        }

		/// <summary>
        /// ToString as date and time with dashes, "T" and colons.
        /// </summary>
        public static string exFmtTMX(this DateTime dt)
        {
            return dt.ToString("yyyy")+"-"+dt.ToString("MM")+"-" + dt.ToString("dd") + "T"
                + dt.ToString("HH") +":"+ dt.ToString("mm") +":"+ dt.ToString("ss");
        }

        /// <summary>
        /// "s" for SortableDateTime
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        /// <example>
        /// ExDateTime.exFmtSortable(System.DateTime.Now);
        /// </example>
        public static string exFmtSortable(this DateTime dt)
        {
            return dt.ToString("s");
        }

        /// <summary>
        /// Formats as yyyy-MM-dd_HH-mm.
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        /// <example>
        /// ExDateTime.exFmtReadable(System.DateTime.Now);
        /// </example>
        public static string exFmtReadable(this DateTime dt)
        {
            return dt.ToString("yyyy-MM-dd_HH-mm");
        }

    }
}
