/*
 * Builds a dialog-free filter that matches rows whose Src and Tgt texts parse to different numbers
 * of lines.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Data.RalroRix;
using System.Data;

namespace Telvinia.TE.DataSource
{
    public class BulkFilterLineCount : AbsBulkFilterDelegateNoForm
    {
        public BulkFilterLineCount() : base("mnuViewFilterLineCount") { }

        protected override void PrepareFilter()
        { Delegate = new FilterLineCount(para.Culs); }
    }

    public class FilterLineCount : IFilter
    {
        readonly CulPair cp;
        public FilterLineCount(CulPair cp)
        {
            this.cp = cp;
        }

        public override bool lineDelegate(DataRow row)
        {
            // Both texts go through the parser of the row's own content type, so lines are counted
            // on parsed documents rather than on raw strings.
            var txts = row.getTxtsRaw(cp);
            TextParserIF tp = row.getCT().GetParser();

            var docs = tp.RawToDoc(txts.Src);
            var doct = tp.RawToDoc(txts.Tgt);
            
            var srcLineCount = docs.LineCount;
            var tgtLineCount = doct.LineCount;

            return srcLineCount != tgtLineCount;
        }
    }
}
