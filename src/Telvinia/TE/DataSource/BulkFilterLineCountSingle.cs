/*
 * Builds a filter that compares the line count of one chosen column with a number, using an order
 * relation. Reading Dialog builds a dialog from the grid's display names and column names and
 * stores it in dia. PrepareFilter reads rel, column and count from dia, so Dialog must be read
 * before PrepareFilter.
 */
using Telvinia.Component;
using Telvinia.Data.RalroRix;
using Telvinia.UIForms;
using System.Data;

namespace Telvinia.TE.DataSource
{
    public class BulkFilterLineCountSingle : AbsBulkFilterDelegate<frmFltNumLin>
    {
        frmFltNumLin dia;
        public BulkFilterLineCountSingle() : base("mnuViewFilterLineTarget") { }

        protected override void PrepareFilter()
        { Delegate = new FilterLineCountSingle(dia.gb.dataFilterLineTarget.rel, dia.gb.dataFilterLineTarget.spalte as string, dia.gb.dataFilterLineTarget.count); }

        /// <summary>
        /// Every read creates a new data object and a new dialog and overwrites dia, so
        /// PrepareFilter uses the most recently returned dialog.
        /// </summary>
        public override frmFltNumLin Dialog
        {
            get
            {
                dataFilterLineTarget data = new dataFilterLineTarget(para.ColDisps, para.ColNames);
                return dia = FormFac.getDia(data);
            }
        }
    }
    public class FilterLineCountSingle : IFilter
    {
        private readonly int count;
        private readonly string col;
        private readonly OrdRel rel;

        public FilterLineCountSingle(OrdRel rel, string col, int i)
        {
            this.rel = rel;
            this.count = i;
            this.col = col;
        }

        public override bool lineDelegate(DataRow row)
        {
            // The cell is cast to string and parsed with the row's content-type parser. belneren
            // then gets the document's line count as its first value and count as its second.
            string txt = (string)row[col];
            Data.RalroRix.DocumentIF doc = Data.Base.ExDataRow.getCT(row).GetParser().RawToDoc(txt);

            return Telvinia.Component.ExtRel.belneren(rel, doc.LineCount, count);
        }
    }
}
