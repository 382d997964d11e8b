/*
 * Loads a LanguageTexts XML document into a table with one row per ltext element and one column
 * per language found among their translation children, then writes edited cells back into the same
 * DOM and saves the file. Open must run first: it loads the document, fixes the row order in
 * ltexts and builds cols, which loadRows, loadRow and saveRow all index into. Rows are matched to
 * ltext elements only by position, and the tag attribute travels as an extra last cell that serves
 * as the line label.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Resources;

namespace Telvinia.TE.DataSource
{
    /// <summary>
    /// A LanguageTexts XML file (languagetexts/ltext[@tag]/translation[@lang]): one row per tag,
    /// one column per language that occurs in it.
    /// </summary>
    public class LanguageTextDataSource : FileDataSource
    {
        private XmlDocument xd;
        private List<XmlElement> ltexts;

        public LanguageTextDataSource(string fn)
            : base(fn, "LanguageTextDataSource", ApplicationType.LText_Xml, FileType.XML, -1, false, false, false, false)
        { }

        public override bool Open(PrgSinkIF ps)
        {
            base.Open(ps);

            using (fss.WToken())
            {
                xd = new XmlDocument();
                xd.Load(fss.WorkFN);
            }
            // The element order captured here is the row order; saveRow later uses a table row
            // index to pick the element, so this list must not be rebuilt or reordered between
            // loading and saving.
            ltexts = xd.SelectNodes(LanguageTexts.ROOTNAME + "/" + LanguageTexts.TRANSLATIONENTRY).Cast<XmlElement>().ToList();

            cols = GetCultures();
            return true;
        }

        private static XmlElement translation(XmlElement ltext, string lang) =>
            ltext.SelectNodes(LanguageTexts.TRANSLATIONNODE).Cast<XmlElement>().FirstOrDefault(p => p.GetAttribute(LanguageTexts.ATTR_LANG) == lang);

        protected override DSColIndices GetCultures()
        {
            // Languages are gathered across all entries in first-seen order, so if entry A has de
            // and en and entry B has en and fr, the columns become de=0, en=1, fr=2.
            List<string> langs = ltexts.SelectMany(p => p.SelectNodes(LanguageTexts.TRANSLATIONNODE).Cast<XmlElement>())
                .Select(p => p.GetAttribute(LanguageTexts.ATTR_LANG)).Distinct().ToList();
            List<CulIndTxt> culs = langs.Select((l, i) => new CulIndTxt(CulFac.FromIETF(l), i, l)).ToList();

            ExtDSGetTrn.exDSAddCuls(this, culs);
            // The line label column sits right after the language columns, at index culs.Count,
            // which is where loadRows appends the tag.
            return new DSColIndices(culs, ll: culs.Count);
        }

        public override string LineLabel => LanguageTexts.ATTR_TAG;

        public override int GetTextCount(PrgSinkIF ps) => ltexts.Count;

        protected override void getTrnBWReset(PrgSinkIF ps)
        {
            ExPrgSinkIF.Reset(ps, ltexts.Count);
        }

        protected internal override void loadRows(PrgSinkIF ps)
        {
            List<CulIndTxt> culs = cols.culToCol.Values.OrderBy(p => p.Col).ToList();
            for (int rowi = 0; rowi < ltexts.Count; rowi++)
            {
                // An entry with no translation for a language yields an empty cell rather than
                // null.
                List<string> clls = culs.Select(p => translation(ltexts[rowi], p.Txt)?.InnerText ?? "").ToList();
                clls.Add(ltexts[rowi].GetAttribute(LanguageTexts.ATTR_TAG));
                Tbl.Rows.Add(loadRow(clls.ToArray(), rowi));
                ExPrgSinkIF.Inc(ps);
            }
        }

        protected internal override DataRow loadRow(string[] clls, int rowi)
        {
            TrnTxts tts = new TrnTxts(TEContentType.Text);
            foreach (CulIndTxt cit in cols.culToCol.Values)
                tts.Add(cit.Eff, clls[cit.Col]);

            return NewRow(tts, new MiscInfo(rowi, rowi, false, ll: clls[cols.linelabel]));
        }

        protected override void SaveTranslations(PrgSinkIF ps, object data, List<Cul> cultures)
        {
            if (!(data is DataTable)) throw new DataSourceException("LanguageTextDataSource: SaveTranslationsTo: Wrong data format.");
            // With no cultures selected nothing is written and the file is not saved.
            if (cultures.Count == 0) return;

            saveRows(ps, (DataTable)data, ExtDSGetTrn.GetCulsToSave(this, cultures));
        }

        protected internal override void saveRows(PrgSinkIF ps, DataTable table, List<CulInd> culs)
        {
            ps.Reset(table.Rows.Count);
            for (int rowi = 0; rowi < table.Rows.Count; rowi++)
            {
                // Only rows flagged as changed are copied into the DOM, but the whole document is
                // saved once after the loop.
                if (table.Rows[rowi].getChg())
                    saveRow(table.Rows[rowi], culs, null, rowi);
                ExPrgSinkIF.Inc(ps);
            }

            using (fss.WToken())
                xd.Save(fss.WorkFN);
        }

        protected internal override void saveRow(DataRow row, List<CulInd> culs, string[] clls, int rowi)
        {
            // Cultures with column -1 have no column in this file and are skipped.
            foreach (CulInd c in culs.Where(p => p.Col != -1))
            {
                string lang = cols.culToCol[c.Eff].Txt;
                XmlElement tr = translation(ltexts[rowi], lang);
                // A missing translation element is created on first save for that language, so
                // saving can add a language to an entry that lacked it.
                if (tr == null)
                {
                    tr = (XmlElement)ltexts[rowi].AppendChild(xd.CreateElement(LanguageTexts.TRANSLATIONNODE));
                    tr.SetAttribute(LanguageTexts.ATTR_LANG, lang);
                }
                tr.InnerText = row.getTxtRaw(c.Eff);
            }
        }
    }
}
