/*
 * Points at one named column of one data row.
 */
using Telvinia.Component;
using System.Data;

namespace Telvinia.Data.Base
{
    public class HistoryNode
    {
        public HistoryNode(DataRow row, string column)
        {
            this.Row = row;
            this.Column = column;
        }
        public DataRow Row { get; private set; }
        public string Column { get; private set; }
        /// <summary>
        /// Puts the column first: a node for column "Text" gives "Text@" followed by the row's
        /// translation ID from ExDataRow.getTrnID.
        /// </summary>
        public override string ToString()
        {
            return ExString.exFmt("{1}@{0}", ExDataRow.getTrnID(this.Row), this.Column);
        }
        /// <summary>
        /// Shared placeholder whose row and column are both null.
        /// </summary>
        public static readonly HistoryNode Empty = new HistoryNode(null, null);
    }
}
