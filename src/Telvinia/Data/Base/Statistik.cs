/*
 * Holds and formats translation statistics. Counts are split into shown and hidden.
 * StatisticsNetto derives brutto, netto, compression and translated ratios from an allCount and
 * from untranslated totals, and keeps StatisticsFile entries by name. The formatter classes turn
 * these figures into localized text lines, each template fetched through ExLngTxts and filled with
 * one number. StatsFormatterNetto emits the overall summary and then a block from
 * StatsFormatterBruttoDB for every stored file.
 */
using Telvinia.Component;
using Telvinia.Resources;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telvinia.Data.Base
{
    public class ShownHiddn
    {
        public int shown;
        public int hiddn;
        /// <summary>
        /// Returns a new instance with both fields summed, leaving the operands unchanged.
        /// </summary>
        public static ShownHiddn operator +(ShownHiddn op1, ShownHiddn op2)
        {
            var ret = new ShownHiddn();
            ret.hiddn = op1.hiddn + op2.hiddn;
            ret.shown = op1.shown + op2.shown;
            return (ret);
        }
        public int Total => shown + hiddn;
    }

    // abstract
    public abstract class StatisticsBase
    {
        /// <summary>
        /// Turns a fraction into a whole percent. Example: 0.256 gives 25.6, which rounds to 26.
        /// Math.Round rounds an exact half to the even neighbour, so 0.125 gives 12.
        /// </summary>
        protected internal int floatToPercentDelta(float f)
        {
            return (int)Math.Round(100 * f);
        }

        public virtual String Name { get; protected internal set; }
        public virtual DateTime dt { get; protected internal set; }
        public StatisticsBase(String name)
        {
            // The timestamp is taken once at construction, not at formatting time.
            dt = DateTime.Now;
            Name = name;
        }
    }
    public abstract class StatsBruttoDB : StatisticsBase
    {
        public StatsBruttoDB(String name, int texts,
               int words):base(name)
        {
            this.TextBrutto = texts;
            this.WordBrutto = words;
        }
        public virtual int TextBrutto { get; protected internal set; } // impliziert dataTable.Count
        public virtual int WordBrutto { get; protected internal set; } // impliziert Anzahl der Wörter pro Group "oder Text"
    }
    public class StatisticsFile : StatsBruttoDB
    {
        public StatisticsFile(String name, int texts,
          int words) : base(name, texts, words)
        {
        }
    }

    public abstract class StatsFormatterBruttoAbs
    {
        public abstract int DispText { get; }
        public abstract int DispWord { get; }
        public abstract String[] Lines { get; }

        /// <summary>
        /// Each line is a localized template filled through exFmt with the shown number.
        /// </summary>
        public string LineTextFileBrutto => ExLngTxts.ExlngDefTxt("info.StatisticSourcefileTexts")
            .exFmt(DispText);
        public string LineWordFileBrutto => ExLngTxts.ExlngDefTxt("info.StatisticSourcefileWords")
            .exFmt(DispWord);
    }

    public class allCount : BrutoNetto
    {
    }
    public class StatisticsNetto : StatisticsBase
    {
        public Dictionary<String, StatisticsFile> FileStats { get; protected internal set; }
        /// <summary>
        /// Keys by Name. Dictionary.Add throws on a duplicate name. FileStats is only created by
        /// the five-argument constructor, so AddRange needs that constructor to have run first.
        /// </summary>
        public void AddRange(IEnumerable<StatisticsFile> fs)
        {
            fs.exForEach(p => FileStats.Add(p.Name, p));
        }
        public StatisticsNetto(String name):base(name) { }

        public StatisticsNetto(String name, KomprKlasseKollGrouped comps,
               allCount wts , int wrduntranslated , 
                        int txtuntranslated):base (name)
        {
            this.WordNettoUnTransl = wrduntranslated;
            this.TextNettoUnTransl = txtuntranslated;
            this.intNums = wts; 
            this.KompStatss = comps;
            FileStats = new Dictionary<string, StatisticsFile>();
        }
        public allCount intNums { get; set; }

        public virtual int TextBrutto => intNums.bruto.text.Total;
        public virtual int WordBrutto => intNums.bruto.word.Total;
        public virtual int WordNetto => intNums.netto.word.shown;
        /// <summary>
        /// Share of words saved by removing repeats. Example: 1000 brutto and 600 netto give 1 -
        /// 0.6 = 0.4, shown as 40. A brutto below 1 returns 0 instead of dividing by zero.
        /// </summary>
        public virtual float fWordKompr =>
            WordBrutto < 1
            ? 0
            : 1 - (1f * WordNetto / WordBrutto);
        public virtual int     pWordKompr => 
            floatToPercentDelta(fWordKompr);
        public virtual int TextNetto => intNums.netto.text.shown;
        public virtual float fTextKompr =>
             TextBrutto < 1
             ? 0
             : 1 - (1f * TextNetto / TextBrutto);
        public virtual int pTextKompr => floatToPercentDelta(fTextKompr);
        public virtual int TextNettoUnTransl { get; protected internal set; }
        public virtual int WordNettoUnTransl { get; protected internal set; }

        /// <summary>
        /// Untranslated share of the shown netto words, guarded against a zero netto like the
        /// ratios above.
        /// </summary>
        public virtual float fWordUnTransl =>
            WordNetto < 1
            ? 0
            : (1f * WordNettoUnTransl / WordNetto);
        public virtual int pWordUnTransl => floatToPercentDelta(fWordUnTransl);

        /// <summary>
        /// The translated count is the shown netto minus the untranslated count passed to the
        /// constructor.
        /// </summary>
        public virtual int TextNettoTransl => TextNetto - TextNettoUnTransl;
        public virtual int WordNettoTransl => WordNetto - WordNettoUnTransl;

        public virtual float  fWordTransl =>
            WordNetto < 1
            ? 0
            : (1f * WordNettoTransl / WordNetto);
        public virtual float  fTextTransl =>
            TextNetto < 1
            ? 0
            : (1f * TextNettoTransl / TextNetto);


        /// <summary>
        /// These return absolute counts, and the percentages come from the Prc variants.
        /// </summary>
        public virtual int pWordTransl => WordNettoTransl;
        public virtual int pWordTranslPrc => floatToPercentDelta(fWordTransl);
        public virtual int pTextTransl => TextNettoTransl;
        public virtual int pTextTranslPrc => floatToPercentDelta(fTextTransl);

        

        public KomprKlasseKollGrouped KompStatss { get; set; } = null;

    }

    /// <summary>
    /// Holds per-file counts: trn and trnnon split rows by whether they have a target, and bruto
    /// and netto hold the counts with and without repeats.
    /// </summary>
    public class StatsBruttoFile
    {
        public int zzz;
        public WordText trn     = new WordText();
        public WordText trnnon  = new WordText();
        public WordText bruto   = new WordText();
        public WordText netto   = new WordText();

        public StatsBruttoFile() { netto = new WordText(); bruto = new WordText(); }

        /// <summary>
        /// A netto of zero or less short-circuits to 0, so ExMath.GetPerc is never called with an
        /// empty base. The Total variants include hidden rows.
        /// </summary>
        public int wrdNettTrnPrcShown => 
               netto.word.shown <= 0
            ? 0 
            : ExMath.GetPerc(netto.word.shown, trn.word.shown);

        public int wrdNettTrnPrcTotal => 
               netto.word.Total <= 0
            ? 0 : ExMath.GetPerc(netto.word.Total, trn.word.Total);

        public int txtNettTrnPrcShown => 
               netto.text.shown <= 0
            ? 0 : ExMath.GetPerc(netto.text.shown, trn.text.shown);

        public int txtNettTrnPrcTotal => 
               netto.text.Total <= 0
            ? 0 : ExMath.GetPerc(netto.text.Total, trn.text.Total);
    }

    public class StatsFormatterBruttoDB : StatsFormatterBruttoAbs
    {
        public override int    DispWord => Stats.WordBrutto;
        public override int    DispText => Stats.TextBrutto;
        public String Fileheader => "[" + Stats.Name + "]";

        public StatsFormatterBruttoDB(StatsBruttoDB s) => Stats = s;
        public StatsBruttoDB  Stats       { get; }
        /// <summary>
        /// Each file block is a blank separator, the bracketed name, and then the text and word
        /// lines.
        /// </summary>
        public override string[]     Lines => new List<string>
                                            {
                                                String.Empty,
                                                Fileheader,
                                                LineTextFileBrutto,
                                                LineWordFileBrutto
                                            }.ToArray();
    }
    public class StatsFormatterBruttoFile: StatsFormatterBruttoAbs
    {
        readonly String fn;

        public override int    DispWord => Stats.netto.word.shown;
        public override int    DispText => Stats.netto.text.shown;
        public StatsBruttoFile Stats       { get; }
        public Cul   Cul { get; }
        public StatsFormatterBruttoFile(StatsBruttoFile s, String fn, Cul c)
        {
            this.Stats = s;
            this.fn = fn;
            // A null culture falls back to the current culture of the default language texts.
            this.Cul = c ?? LanguageTexts.DefaultTexts.getCurrentCulture();
        }
        public override string[]     Lines
        {
            get
            {
                // The first line is the file name with the current time in the general "G"
                // pattern, and the next line is a dash rule of the same length.
                var p = (fn + ", " + System.DateTime.Now.ToString("G", (System.Globalization.CultureInfo)Cul)).exToList();
                p.Add(new string('-', p[0].Length));
                p.Add(LineTextFileBrutto);
                p.Add(LineWordFileBrutto);
                p.Add(String.Format(ExLngTxts.ExlngDefTxt("info.StatisticAlreadyTranslatedTexts"), this.Stats.trn.text.shown));
                p.Add(String.Format(ExLngTxts.ExlngDefTxt("info.StatisticAlreadyTranslatedWords"), this.Stats.trn.word.shown));
                p.Add(String.Format(ExLngTxts.ExlngDefTxt("info.StatisticAlreadyTranslatedTextsPercent"), this.Stats.txtNettTrnPrcShown));
                p.Add(String.Format(ExLngTxts.ExlngDefTxt("info.StatisticAlreadyTranslatedWordsPercent"), this.Stats.wrdNettTrnPrcShown));
                return p.ToArray();
            }
        }
    }


    public class StatsFormatterNetto
    {
        private readonly Cul outputCul;
        private readonly StatisticsNetto data;
        public StatsFormatterNetto(Cul ci, StatisticsNetto stats)
        {
            this.data = stats;
            outputCul = ci;
        }

        /// <summary>
        /// The dash rule matches the length of the localized brutto text line, so its width changes
        /// with language and number size.
        /// </summary>
        public int Width => LineTextTotalBrutto.Length;
        public String minusses => new string('-', Width);

        /// <summary>
        /// Summary lines come first, then one block for every stored file, in the dictionary's
        /// enumeration order.
        /// </summary>
        public String[] format()
        {
            var ret = new List<String>();
            ret.AddRange(linesNetto);
            foreach (var st in data.FileStats.Values)
                ret.AddRange(new StatsFormatterBruttoDB(st).Lines);

            return ret.ToArray();

        }
        public String LineHeaderIni => $"{data.Name}, {System.DateTime.Now.ToString("G", (System.Globalization.CultureInfo)outputCul)}";
        public String LineTextTotalBrutto => string.Format(ExLngTxts.ExlngDefTxt("info.StatisticTotalLinesBrutto"), data.TextBrutto);
        public String LineTextTotalNetto => string.Format(ExLngTxts.ExlngDefTxt("info.StatisticTotalLinesNetto"), data.TextNetto);
        public String LineTextTotalKompr => string.Format(ExLngTxts.ExlngDefTxt("info.StatisticCompressLines"), data.pTextKompr);
        public String LineWordTotalBrutto => string.Format(ExLngTxts.ExlngDefTxt("info.StatisticTotalWordsBrutto"), data.WordBrutto);
        public String LineWordTotalNetto => string.Format(ExLngTxts.ExlngDefTxt("info.StatisticTotalWordsNetto"), data.WordNetto);
        public String LineWordTotalKompr => string.Format(ExLngTxts.ExlngDefTxt("info.StatisticCompressWords"), data.pWordKompr);
        public String LineWordTotalTransl => string.Format(ExLngTxts.ExlngDefTxt("info.StatisticAlreadyTranslatedWords"), data.pWordTransl);
        public String LineWordTotalTranslPrc =>string.Format(ExLngTxts.ExlngDefTxt("info.StatisticAlreadyTranslatedWordsPercent"), data.pWordTranslPrc);
        public String LineTextTotalTransl => string.Format(ExLngTxts.ExlngDefTxt("info.StatisticAlreadyTranslatedTexts"), data.pTextTransl);
        public String LineTextTotalTranslPrc => string.Format(ExLngTxts.ExlngDefTxt("info.StatisticAlreadyTranslatedTextsPercent"), data.pTextTranslPrc);
        public String LineHeaderFiles => string.Format(ExLngTxts.ExlngDefTxt("info.StatisticImportedFiles"));
        /// <summary>
        /// The order is header, rule, text counts, word counts, then the translated percent ahead
        /// of each translated count, and finally a blank line and the file-list heading.
        /// </summary>
        public String[]   linesNetto => new string[]{
				LineHeaderIni,
				minusses,
                LineTextTotalBrutto,
                LineTextTotalNetto,
                LineTextTotalKompr,
                LineWordTotalBrutto,
                LineWordTotalNetto,
                LineWordTotalKompr,
                LineWordTotalTranslPrc,
                LineWordTotalTransl,
                LineTextTotalTranslPrc,
                LineTextTotalTransl,
                string.Empty,
                LineHeaderFiles,
        };
    }
}
