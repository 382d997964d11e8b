/*
 * Builds a worksheet named "Kalkulationsschema" from netto statistics and adds values, sum
 * formulas and formats to an existing workbook file. getDoc lays out the sheet: header rows 2 to
 * 5, word totals on rows 7 and 8, column headings on row 10, then a block of word rows per text
 * group, a sum row, one empty row, and the same block for texts. StatsPossATG recomputes those row
 * positions from the group count, and StatsPossExtras places the extras block below them. The
 * AngebotAdd* methods and SaveExtras use these positions, so the layout in getDoc and the formulas
 * in StatsPossATG have to change together. WordText holds shown and hidden counts for words and
 * texts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using Telvinia.Component;
using Telvinia.Resources;

namespace Telvinia.Data.Base
{
    static public class StatsFormatterNettoIntouch
    {
        static public string[] exFormat(this StatisticsNetto s, Cul c)
        {
            // A null culture falls back to the current culture of LanguageTexts.DefaultTexts.
            return new StatsFormatterNetto(c ?? ExtLanguageText.getCurrentCulture(LanguageTexts.DefaultTexts), s).format();
        }

        /// <summary>
        /// Row i of RowNames is paired with getRow(i) by counting. The name goes to column 2 and
        /// the values run horizontally from column 4, both on row spe.top + i, so the extras start
        /// at the row StatsPossExtras computes below the text block.
        /// </summary>
        static public void SaveExtras(this AngebotExtraGroups extras, string fn, StatsPossExtras spe, PrgSinkIF ps)
        {
            XLXValList l = new XLXValList();
            int i=0;
            foreach(var row in extras.RowNames)
            {
                l.Add(2, spe.top + i, row);
                l.AddHor(4, spe.top + i, extras.getRow(i).Cast<object>().ToArray());
                ++i;
            }
            new ExtracInjecXlxEPP(fn).Inject(l, ps);
         }

        /// <summary>
        /// fn serves twice: getDoc shows its file-name part in the sheet, and the converted
        /// workbook is saved to that same path.
        /// </summary>
        static public void SaveStats2(this DSDBIF ds, string fn, CulPair cp, string prjNo, string kde, string hmiType, PrgSinkIF ps, AngebotTextGroups trips)
        {
            StatisticsNetto st = ds.getDBStats(true);
            XlxDoc t = st.getDoc(cp, prjNo, kde, hmiType, fn, trips);

            var x = new XlxDocAgg(t);

            var cvs = new CvCsToXlx(false).Vers(x, ps);

            cvs.Save(fn);
        }

        /// <summary>
        /// Example with three text groups: word rows 11 to 13, word sum on row 14, row 15 empty,
        /// text rows 16 to 18 and text sum on row 19. These are the rows StatsPossATG gives as
        /// rowBlock1top, rowBlock1Sum, rowBlock2Top and rowBlock2Sum.
        /// </summary>
        static public XlxDoc getDoc(this StatisticsNetto stats, CulPair cp, string prjNo, string kde, string hmiType, string fn, AngebotTextGroupsIF<AngebotTextGroup> trips)
        {
            List<XlxRow> start = new List<XlxRow>();

            start.Add(new XlxRow(new XlxKey(0, 2), new[] { null, "Projekt:" }));
            start.Add(new XlxRow(new XlxKey(0, 3), new[] { null, prjNo + " " + kde }));
            start.Add(new XlxRow(new XlxKey(0, 4), new[] { null, hmiType }));
            start.Add(new XlxRow(new XlxKey(0, 5), new[] { null, S.exFmt("{0} / {1}", cp.Src.DisplayNameFirst, cp.Tgt.DisplayNameFirst) }));

            start.Add(new XlxRow(new XlxKey(0, 7), new object[] { null, "Wörter gesamt","netto",stats.WordNetto}));
            start.Add(new XlxRow(new XlxKey(0, 8), new object[] { null, "Übereinstimmung mit alten Projekten (Wörter netto)", null,stats.fWordTransl}));

            var atexts = new List<List<int>>();
            var awords = new List<List<int>>();

            for(int i=0;i<trips.RowCount;i++)
            {
                // Each cell of a line is a collection of file keys. It adds up TextBrutto
                // (WordBrutto on the next line) of those files in stats.FileStats and skips null
                // keys, so an empty cell gives 0.
                atexts.Add(trips.getLine(i).Select(p=>p.Aggregate(0,(s,p2)=> p2==null?s:s+stats.FileStats[p2].TextBrutto)).ToList());
                awords.Add(trips.getLine(i).Select(p=>p.Aggregate(0,(s,p2)=> p2==null?s:s+stats.FileStats[p2].WordBrutto)).ToList());
            }

            // The three empty leading cells line up the column names with the data values, which
            // each row starts after three cells: null, label and "brutto".
            start.Add(new XlxRow(new XlxKey(0, 10), new string[3].exAppend(trips.Cols.ColNames).exAppendParam("Summe","Kontrolle")));

            int rownum = 11;

            for(int i=0;i<trips.RowCount;i++)
            {
                start.Add(new XlxRow(new XlxKey(0, rownum++), new[]{null,S.exFmt("Wörter {0}",trips.getRowName(i)),"brutto"}.exAppendParam(awords[i].Cast<object>().ToArray())));
            }
            // The sum rows carry only their labels; no values are written to them here.
            start.Add(new XlxRow(new XlxKey(0, rownum++), new[]{null,"Wörter Summe","brutto"}));
            // Skipping a row leaves the gap that rowBlock2Top = 13 + hBlock assumes.
            rownum++;

            for(int i=0;i<trips.RowCount;i++)
            {
                start.Add(new XlxRow(new XlxKey(0, rownum++), new[]{null,S.exFmt("Texte {0}",trips.getRowName(i)),"brutto"}.exAppendParam(atexts[i].Cast<object>().ToArray())));
            }
            start.Add(new XlxRow(new XlxKey(0,rownum++), new[]{null,"Texte Summe","brutto"}));
            rownum++;

            return new XlxDoc("Kalkulationsschema", null, Path.GetFileName(fn), start);
        }

        /// <summary>
        /// Adds horizontal sums for a fixed three rows from spe.top, starting at colBlockLft, each
        /// Cols.ColCount columns wide.
        /// </summary>
        static public void AngebotAddSums(PrgSinkIF ps, string ffn, StatsPossExtras spe)
        {
            XLXSumList l = new XLXSumList();

            l.Add(spe.GetHorSums(spe.Cols.colBlockLft,spe.top,3));

            new ExtracInjecXlxSumEPP(ffn).Inject(l, ps);
        }

        static public void AngebotAddSums(PrgSinkIF ps, string ffn, AngebotGroupCols cols, StatsPossATG tf)
        {
            XLXSumList l = new XLXSumList();
            // Vertical sums run from column 4, one per group column and hBlock high. The
            // horizontal sums cover hBlock + 1 rows per block, so the sum row under each block
            // gets one as well.
            l.Add(tf.GetVrtSums(4, tf.rowBlock1top));
            l.Add(tf.GetVrtSums(4, tf.rowBlock2Top));
            l.Add(tf.GetHorSums(4, tf.rowBlock1top));
            l.Add(tf.GetHorSums(4, tf.rowBlock2Top));

            // Two vertical ranges in the colSumHor column, one per block (13 + hBlock equals
            // rowBlock2Top). Each gets an added sum placed at the range address offset by (1, 0).
            var tu = new List<XlxSumVertical> {
                new XlxSumVertical(cols.colSumHor,tf.rowBlock1top,tf.hBlock),
                new XlxSumVertical(cols.colSumHor,13+tf.hBlock,tf.hBlock)
            }.Select(p => new XlxAddSum(p.Addr.Add(1, 0), p)).ToList();

            l.Add(tu);

            new ExtracInjecXlxSumEPP(ffn).Inject(l, ps);
        }

        static public void AngebotAddFmts(PrgSinkIF ps, string ffn, AngebotGroupCols cols, StatsPossExtras spe)
        {
            XLXFmtList l = new XLXFmtList();
            // The numeric format covers the data columns of the extras rows, and the sum format
            // covers the colSumHor column over the same hData rows.
            l.Add(new XlxRange(cols.colColHead,spe.top,cols.wDataColhead,spe.hData),XLXFmt.NUMBERS);
            l.Add(new XlxRange(cols.colSumHor,spe.top,1,spe.hData),XLXFmt.SUM);

            var tdrv = new XlxDocFmt(l, false);

            new ExtracInjecXlxFmtEPP(ffn).Inject(tdrv, ps);
        }

        static public void AngebotAddFmtsHead(PrgSinkIF ps, string ffn)
        {
            XLXFmtList l = new XLXFmtList();
            // These fixed ranges match getDoc's header: the four info rows 2 to 5, the netto word
            // row 7 and the match row 8.
            l.Add(new XlxRange(2,2,1,4),XLXFmt.INF);
            l.Add(new XlxRange(2,7,3,1),XLXFmt.WNETTO);
            l.Add(new XlxRange(2,8,3,1),XLXFmt.WTRNPRC);

            XlxDocFmt x = new XlxDocFmt(l, false);

            x.AddColWidths(30,2,3);
            new ExtracInjecXlxFmtEPP(ffn).Inject(x, ps);
        }

        static public void AngebotAddFmts(PrgSinkIF ps, string ffn, AngebotGroupCols cols, StatsPossATG tf)
        {
            XLXFmtList l = new XLXFmtList();
            l.Add(new XlxRange(cols.colBlockLft,tf.rowRowHead,cols.wDataColhead,1),XLXFmt.HEAD);
            l.Add(new XlxRange(cols.colColHead,tf.rowBlock1top,cols.wDataColhead,tf.hBlock),XLXFmt.NUMBERS);
            // The sum-row format spans wDataColhead + 2 columns, which is the data columns plus
            // two further columns.
            l.Add(new XlxRange(cols.colColHead,tf.rowBlock1Sum, cols.wDataColhead+2, 1), XLXFmt.SUM);
            l.Add(new XlxRange(cols.colSumHor, tf.rowBlock1top, 1, tf.hBlock), XLXFmt.SUM);

            l.Add(new XlxRange(cols.colColHead, tf.rowBlock2Top, cols.wDataColhead, tf.hBlock), XLXFmt.NUMBERS);
            l.Add(new XlxRange(cols.colColHead, tf.rowBlock2Sum, cols.wDataColhead + 2, 1), XLXFmt.SUM);
            l.Add(new XlxRange(cols.colSumHor, tf.rowBlock2Top, 1, tf.hBlock), XLXFmt.SUM);
            XlxDocFmt x = new XlxDocFmt(l, false);

            new ExtracInjecXlxFmtEPP(ffn).Inject(x, ps);
        }
    }

    /// <summary>
    /// Geometry of the sum formulas shared by both layouts. The horizontal width always equals the
    /// group column count of Cols.
    /// </summary>
    abstract public class StatsPossBase
    {
        public StatsPossBase(AngebotGroupCols cols)
        {
            Cols = cols;
        }
        public AngebotGroupCols Cols { get; }
        public int HorSumWith => Cols.ColCount;
        abstract public int VrtSumHeight { get; }
        /// <summary>
        /// The lambda advances the captured rowi, so for coli 4, rowi 11 and h 3 it yields sums on
        /// rows 11, 12 and 13, each starting at column 4.
        /// </summary>
        public List<XlxSumHorizontal> GetHorSums(int coli, int rowi, int h) => Enumerable.Range(0, h).Select(p => new XlxSumHorizontal(coli, rowi++, HorSumWith)).ToList();
        /// <summary>
        /// One vertical sum per column starting at coli, each VrtSumHeight rows tall from rowi; the
        /// height comes from the subclass.
        /// </summary>
        public List<XlxSumVertical> GetVrtSums(int coli, int rowi) => Enumerable.Range(0, HorSumWith).Select(p => new XlxSumVertical(coli++, rowi, VrtSumHeight)).ToList();
    }

    /// <summary>
    /// Positions the extras block two rows below the text block's sum row. VrtSumHeight throws, so
    /// GetVrtSums cannot be used on this type.
    /// </summary>
    public class StatsPossExtras : StatsPossBase
    {
        public StatsPossExtras(AngebotExtraGroups extras, StatsPossATG sp) : base(sp.Cols)
        {
            this.extras = extras;
            SPAtg = sp;
        }

        public StatsPossATG SPAtg { get; }
        public AngebotExtraGroups extras { get; }
        public int hData => extras.RowCount;

        public int top => SPAtg.rowBlock2Sum + 2;
        public int bot => SPAtg.rowBlock2Sum + hData;
        public override int VrtSumHeight => throw new NotSupportedException();
    }

    /// <summary>
    /// Row positions of getDoc's word and text blocks. They are fixed from row 10 and shift with
    /// trips.RowCount.
    /// </summary>
    public class StatsPossATG : StatsPossBase
    {
        private AngebotTextGroupsIF<AngebotTextGroup> trips { get; }

        public int rowRowHead { get; } = 10;
        public int rowBlock1top { get; } = 11;
        public int rowBlock1Sum => 11 + hBlock;
        public int rowBlock2Top => 13 + hBlock;
        public int rowBlock2Sum => 13 + hBlock * 2;

        public int hBlock => trips.RowCount;

        public StatsPossATG(AngebotTextGroupsIF<AngebotTextGroup> trips) : base(trips.Cols)
        {
            this.trips = trips;
        }

        public override int VrtSumHeight => hBlock;
        public List<XlxSumHorizontal> GetHorSums(int coli, int rowi) => GetHorSums(coli, rowi, hBlock + 1);
    }

    /// <summary>
    /// Shown and hidden counters for words and for texts; + combines two instances field by field
    /// using ShownHiddn's own + operator.
    /// </summary>
    public class WordText
    {
        public static WordText operator +(WordText op1, WordText op2)
        {
            return new WordText { text = op1.text + op2.text, word = op1.word + op2.word };
        }

        public void AddHiddn(int txt, int wrd)
        {
            word.hiddn += wrd;
            text.hiddn += txt;
        }

        public void AddShown(int txt, int wrd)
        {
            word.shown += wrd;
            text.shown += txt;
        }

        public ShownHiddn word = new ShownHiddn();
        public ShownHiddn text = new ShownHiddn();
    }
}
