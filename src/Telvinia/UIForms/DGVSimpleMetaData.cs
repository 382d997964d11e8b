/*
 * Grids for choosing a TM or translation database from metadata rows. DGVSimpleTMMetaDataDev is a
 * read-only grid with seven fixed columns whose values come from the item's indexer by column
 * number. The two DGVDBSelect grids take their columns from Cols and their filterable columns from
 * FilCols. They fetch cell values the same way and close their form on a double click on a row.
 * They sort with an ascending and descending comparer pair taken from Cmps at the clicked column
 * index. Their FilterSet overrides map a filter column name to the item property it tests.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using static Telvinia.Component.ExString;

namespace Telvinia.UIForms {

    public class DGVSimpleTMMetaDataDev : DGVSimple<TMMetaData> {

        public DGVSimpleTMMetaDataDev() : this(new List<TMMetaData>()) {

        }

        /// <summary>
        /// base(false) makes the grid read-only, and the columns are added before the data is set.
        /// </summary>
        public DGVSimpleTMMetaDataDev(List<TMMetaData> tms) : base(false) {
            object f(TMMetaData d, int c) {
                // Column c goes straight to the item's indexer, so the AddCol order below must
                // match the indexer's order.
                return d[c];
            }
            AddCol("DB", 80, true);
            AddCol("Version", NUM, true);
            AddCol("Source", 40, true);
            AddCol("Entries", NUM, true);
            AddCol("Tmp. Entries", NUM, true);
            AddCol("Creation", DATE, true);
            AddCol("Last Change", DATE, true);
            evCVNeed += f;
            SetData(tms);
        }
    }

    public class DGVSimpleTMMetaData : DGVDBSelect<MetaDataBaseSelect> {
        /// <summary>
        /// The column at index i is sorted by Cmps[i], so Cols and Cmps must keep the same order
        /// and length.
        /// </summary>
        public override List<(string, int, bool)> Cols => new List<(string, int, bool)> { COLDB, COLVersion, COLTxtCnt, ColCrd };
        public override List<string> FilCols => new List<string> { Datenbank };
        /// <summary>
        /// Ascending picks the first comparer of the pair and any other order the second. SortClick
        /// calls this only with an order other than None.
        /// </summary>
        public override BelnerenAbs<MetaDataBaseSelect> getSorter() => SortDir == SortOrderEnum.Ascending ? Cmps[SortCol].Item1 : Cmps[SortCol].Item2;
        public List<(BelnerenAbs<MetaDataBaseSelect>, BelnerenAbs<MetaDataBaseSelect>)> Cmps = new List<(BelnerenAbs<MetaDataBaseSelect>, BelnerenAbs<MetaDataBaseSelect>)> { (BelnerenMetaDataTMSelectName.A , BelnerenMetaDataTMSelectName.D),
                                                                                                                            ( BelnerenMetaDataTMSelectVersion.A, BelnerenMetaDataTMSelectVersion.D),
                                                                                                                            ( BelnerenMetaDataTMSelectTxtCnt.A,BelnerenMetaDataTMSelectTxtCnt.D),
                                                                                                                            ( BelnerenMetaDataTMSelectChd.A,BelnerenMetaDataTMSelectChd.D ) };
        /// <summary>
        /// tms may be null; SetData then starts with an empty list.
        /// </summary>
        public DGVSimpleTMMetaData(List<MetaDataBaseSelect> tms = null) {
            object f(MetaDataBaseSelect d, int c) {
                return d[c];
            }
            evCVNeed += f;
            SetData(tms);
            CloseonMCD = true;
        }


        public override void FilterSet(string txt, string col, bool begin) {
            // Empty text or no column removes all filters.
            if (txt.exIsNullOrEmpty() || col == null) {
                FilterClear();
                return;
            }
            if (col == Datenbank) {
                // A database-name filter replaces any previous filter and matches Name by prefix
                // or substring, depending on begin.
                FilterSet(getDel(p => p.Name, txt, begin));
                return;
            }
            // Other columns fall back to the base, which clears the filters.
            base.FilterSet(txt, col, begin);
        }

        /// <summary>
        /// All four columns are sortable, one per Cmps pair.
        /// </summary>
        public override bool maySort(int coli) => coli < Cols.Count;
    }

    public class DGVSimpleTrnMetaData : DGVDBSelect<MetaDataTrnSelect> {
        /// <summary>
        /// Eight columns here, against seven Cmps pairs, one for each of the first seven columns.
        /// </summary>
        public override List<(string, int, bool)> Cols => new List<(string, int, bool)> { COLDB, COLVersion, COLTxtCnt, ColCrd, COLNO, COLORG, COLSRC, COLART };

        public override List<string> FilCols => new List<string> { Datenbank, OrgName, SourceCul };

        public List<(BelnerenAbs<MetaDataTrnSelect>, BelnerenAbs<MetaDataTrnSelect>)> Cmps = new List<(BelnerenAbs<MetaDataTrnSelect>, BelnerenAbs<MetaDataTrnSelect>)> { (BelnerenMetaDataTrnSelectName.A , BelnerenMetaDataTrnSelectName.D),
                                                                                                                            (BelnerenMetaDataTrnSelectVersion.A , BelnerenMetaDataTrnSelectVersion.D),
                                                                                                                            ( BelnerenMetaDataTrnSelectTxtCnt.A , BelnerenMetaDataTrnSelectTxtCnt.D),
                                                                                                                            ( BelnerenMetaDataTrnSelectChd.A , BelnerenMetaDataTrnSelectChd.D ),
                                                                                                                            ( BelnerenMetaDataTrnSelectPrjNo.A , BelnerenMetaDataTrnSelectPrjNo.D ),
                                                                                                                            ( BelnerenMetaDataTrnSelectOrg.A , BelnerenMetaDataTrnSelectOrg.D ),
                                                                                                                            ( BelnerenMetaDataTrnSelectSrcCul.A , BelnerenMetaDataTrnSelectSrcCul.D )
        };


        public DGVSimpleTrnMetaData(List<MetaDataTrnSelect> trns = null) {
            object f(MetaDataBaseSelect d, int c) {
                return d[c];
            }
            evCVNeed += f;
            SetData(trns);
            CloseonMCD = true;
        }

        public override void FilterSet(string txt, string col, bool begin) {
            if (txt.exIsNullOrEmpty() || col == null) {
                FilterClear();
                return;
            }
            // Each known column replaces the filters with one that tests Name, Org or Lng.
            switch (col) {
                case Datenbank:
                FilterSet(this.getDel(p => p.Name, txt, begin));
                break;
                case OrgName:
                FilterSet(this.getDel(p => p.Org, txt, begin));
                break;
                case SourceCul:
                FilterSet(this.getDel(p => p.Lng, txt, begin));
                break;
                default:
                base.FilterSet(txt, col, begin);
                break;
            }
        }

        /// <summary>
        /// With 8 columns this allows indices 0 to 6, exactly the seven Cmps pairs, and leaves the
        /// last column unsortable.
        /// </summary>
        public override System.Boolean maySort(Int32 coli) => coli < Cols.Count - 1;

        public override BelnerenAbs<MetaDataTrnSelect> getSorter() => SortDir == SortOrderEnum.Ascending ? Cmps[SortCol].Item1 : Cmps[SortCol].Item2;
    }
}
