/*
 * Shows translation units keyed by their tuid Guid. The four hooks are empty, so the view changes
 * only through explicit calls into the base. Columns are a fixed list built around the source and
 * target culture columns. Cell values come from GETPROP, and sorting supports the "source" column
 * and culture columns.
 */
using Telvinia.Component;
using Telvinia.Resources;
using System;
using System.Collections.Generic;

namespace Telvinia.Data.Base {
    public class DataRowCacheTM : DataRowCacheBase<Guid, TMRawCacheIF, TUIF> {
        public override bool KeyEQ(Guid k1, Guid k2) { return k1.Equals(k2); }
        /// <summary>
        /// A name that isDtaTrn accepts is a culture text column; the culture after '|' is matched
        /// exactly against source, then target, and then through Cul.IsSameLng. If nothing matches
        /// it throws.
        /// </summary>
        public static object GETPROP(TUIF tu, string s) {
            if (StringOpsDta.isDtaTrn(s)) {
                Cul c = CulFac.FromIETF(s.exSplit('|')[1]);
                if (c.Equals(tu.CulPair.Src)) {
                    return tu.TUVPair.Src.preParsedText; ;
                } else if (c.Equals(tu.CulPair.Tgt)) {
                    return tu.TUVPair.Tgt.preParsedText;
                } else {
                    if (Cul.IsSameLng(c, tu.CulPair.Src)) {
                        return tu.TUVPair.Src.preParsedText;
                    } else {
                        if (Cul.IsSameLng(c, tu.CulPair.Tgt)) {
                            return tu.TUVPair.Tgt.preParsedText;
                        } else {
                            throw new Exception("Culture not found");
                        }
                    }
                }
            } else {
                switch (s) {
                    case "sourceculture":
                        return Telvinia.Resources.Extensions.GetNationalFlag(tu.CulPair.Src.FlagStr2);
                    case "targetculture":
                        return Telvinia.Resources.Extensions.GetNationalFlag(tu.CulPair.Tgt.FlagStr2);
                    // The "source" column reads prj from the target variant.
                    case "source":
                        return tu.TUVPair.Tgt.prj;
                    case "id":
                        return tu.tuid;
                    case "contenttype":
                        return tu.ct;
                    case "changedate":
                        return tu.TUVPair.Tgt.chd;
                    default: throw new ArgumentException("Unknown Property");
                }
            }
        }
        protected override Guid getKey(TUIF r) { return r.tuid; }
        /// <summary>
        /// Column definitions and row key are null. Keys come from the getKey override, and a null
        /// ColDefs sends every Sort call to CreateSorter.
        /// </summary>
        public DataRowCacheTM(TMRawCacheIF tm, bool b) : base(tm, null, null, b) { }

        protected override void EnHookRowDel() { }
        protected override void EnHookRowChg() { }
        protected override void EnHookColChg() { }
        protected override void UnHookColChg() { }

        protected override List<TUIF> RowsAll { get { return Tbl.Rows; } }
        public override IEnumerable<TUIF> RowsAllDyn { get { return RowsAll; } }
        protected override List<string> Columns2 {
            get {
                // The culture column names come from the table's culture pair, so they are built
                // again on each read.
                return new List<string>() { "id", "contenttype", "sourceculture", Tbl.Culs.src.ColNameText, "targetculture", Tbl.Culs.tgt.ColNameText, "changedate", "source" };
            }
        }

        /// <summary>
        /// Any field other than "source" is parsed as a culture column name.
        /// </summary>
        protected override IComparer<TUIF> CreateSorter(string field, SortOrderEnum order, bool spc) {
            if (field == "source") {
                return new BelnerenTUIFBaseByPrj(order == SortOrderEnum.Ascending);
            }
            Cul c = CulFac.FromColName(field);
            return new BelnerenTUIFBaseByCulPreparsed(c, order);
        }

        protected override IComparer<TUIF> CreateSorterMisc(System.Collections.IComparer belneren, string field, SortOrderEnum order, bool xmlCt) {
            // Not reachable through Sort, because ColDefs is set only by the constructor, and here
            // it is null.
            throw new NotSupportedException();
        }

        public override object getProp(TUIF r, string s) { return GETPROP(r, s); }
        /// <summary>
        /// Never true, so UpdateCache never removes rows here.
        /// </summary>
        protected override bool Untranslatable(TUIF row) { return false; }
        /// <summary>
        /// Indexes table order and ignores filtering and sorting.
        /// </summary>
        public override TUIF NoToRow(int rowi) { return Tbl.Rows[rowi]; }
    }
}
