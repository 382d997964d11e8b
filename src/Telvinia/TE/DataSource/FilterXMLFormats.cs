/*
 * Builds a dialog-free filter that matches rows whose content type has tags and whose Src and Tgt
 * texts, as read by getTxtsTF, fail the XML format match.
 */
using Telvinia.Data.Base;
using System.Data;

namespace Telvinia.TE.DataSource
{
    public class BulkFilterXMLFormats : AbsBulkFilterDelegateNoForm
    {
        public BulkFilterXMLFormats() : base(FilterBits.FormatMatch, "mnuViewFilterFormats") { }

        protected override void PrepareFilter()
        {
            Delegate = new FilterXMLFormats(para.Culs);
        }
    }
    public class FilterXMLFormats : IFilter
    {
        public CulPair cp { get; private set; }
        public FilterXMLFormats(CulPair cp)
        {
            this.cp = cp;
        }
        public override bool lineDelegate(DataRow row)
        {
            TEContentType CT = row.getCT();
            // Rows whose content type has no tags never match, and the && skips reading their
            // texts.
            return ExTEContentType.hasTags(CT) && !ExDataRow.getTxtsTF(row, cp, CT).exXMLFormatsMatch();
        }
    }
}
