/*
 * Counts the texts and words of a data table for statistics, split into shown rows and hidden rows
 * that are not translatable. BrutoNetto pairs two WordText tallies that add field by field.
 * ExStats walks every row once, splits the source text into words with SplitWordsForStatistics,
 * and adds the counts to the buckets of a StatsBruttoFile. go1 fills netto and the translated and
 * untranslated split. go2 also weights brutto by each row's repeat count.
 */
namespace Telvinia.Data.Base
{
    using System.Data;
    using Telvinia.Component;

    public class BrutoNetto
    {
        public WordText bruto = new WordText();
        public WordText netto = new WordText();
        /// <summary>
        /// Returns a new instance built with WordText's own + operator, so neither operand is
        /// changed.
        /// </summary>
        public static BrutoNetto operator +(BrutoNetto op1, BrutoNetto op2)
        {
            var ret = new BrutoNetto();
            ret.bruto = op1.bruto + op2.bruto;
            ret.netto = op1.netto + op2.netto;
            return (ret);
        }
    }
    public class ExStats
    {
        /// <summary>
        /// Each row counts once in netto, as hidden or shown, with its word count. A row that has
        /// source text but an empty target goes to trnnon, and any other row, including one with an
        /// empty source, goes to trn, in the same hidden or shown slot.
        /// </summary>
        public StatsBruttoFile go1(DataTable t
            , CulPair cp)
        {
            var ret = new StatsBruttoFile();

            foreach (DataRow DataRow in t.Rows)
            {
                var ignore = !DataRow.getTranslatable();
                int rpt = DataRow.getBelneren(); // Repeats
                var tt = DataRow.getTxtsTT(cp.Src, cp.Tgt);
                var al = ExString.SplitWordsForStatistics(tt.Src);
                if (ignore)
                {
                    ret.netto.text.hiddn++;
                    ret.netto.word.hiddn += al.Count;
                    if (
                        !tt.Src.exIsNullOrEmpty() &&
                         tt.Tgt.exIsNullOrEmpty()
                    )
                        {
                           
                                ret.trnnon.AddHiddn(1, al.Count); ;
                        
                        }
                        else
                          ret.trn.AddHiddn(1, al.Count); ;
                }
                else
                {
                    ret.netto.text.shown++;
                    ret.netto.word.shown += al.Count;

                    if (
                       !tt.Src.exIsNullOrEmpty() &&
                        tt.Tgt.exIsNullOrEmpty()
                   )
                    {
                        ret.trnnon.AddShown(1, al.Count); ;

                    }
                    else
                      ret.trn.AddShown(1, al.Count); ;
                }
            }


            return ret;
        }

        /// <summary>
        /// Walks the rows like go1, but the trn and trnnon split always lands in the shown counters
        /// whatever the row's hidden state, while brutto multiplies by repeats. Example: a shown
        /// row of 3 words with rpt 4 adds 4 texts and 12 words to bruto.shown, and 1 text and 3
        /// words to netto.shown.
        /// </summary>
        public StatsBruttoFile go2(DataTable t
            , CulPair cp)
        {
            var ret = new StatsBruttoFile();

            foreach (DataRow DataRow in t.Rows)
            {
                var ignore = !DataRow.getTranslatable();
                int rpt = DataRow.getBelneren(); // Repeats
                var tt = DataRow.getTxtsTT(cp);
                var al = ExString.SplitWordsForStatistics(tt.Src);
                // True when the source has non-whitespace content, so the trnnon branch below
                // means source present and target blank or whitespace only.
                var sourceEmpty = !(tt.Src.exIsNullOrWS());
                var targetEmpty = tt.Tgt.exIsNullOrWS();
                if (
                    sourceEmpty &&
                    targetEmpty
                )
                {
                    ret.trnnon.word.shown += al.Count;
                    ret.trnnon.text.shown += 1;

                }
                else
                {
                    ret.trn.word.shown += al.Count;
                    ret.trn.text.shown += 1;
                }



                if (ignore)
                {
                    ret.bruto.text.hiddn += rpt;
                    ret.bruto.word.hiddn += al.Count * rpt;
                    ret.netto.text.hiddn++;
                    ret.netto.word.hiddn += al.Count;

                }
                else
                {
                    ret.bruto.text.shown += rpt;
                    ret.bruto.word.shown += al.Count * rpt;
                    ret.netto.text.shown++;
                    ret.netto.word.shown += al.Count;

                }
            }


            return ret;
        }
    }
}
