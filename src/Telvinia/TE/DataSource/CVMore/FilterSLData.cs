/*
 * Holds settings for an Intouch filter and converts them to and from JSON. The abstract
 * FilterSLData stores the settings shared by subclasses. FilterSLDataIntouch reads the top-level
 * flags, the Folders and Files objects and a Params object, and it writes the same layout back.
 * Culture codes are only written when there is no sheet-to-file map. JSON written with a map
 * therefore reads back with both cultures at 127.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using System.Collections.Generic;

namespace Telvinia.TE.DataSource.CVMore
{
    public abstract class FilterSLData
    {
        /// <summary>
        /// Splits the name on underscores, appends the culture's LCID as one more part and rejoins
        /// the parts with underscores. That string is combined with the original name through
        /// exJoin with "-$", and ".xml" is appended.
        /// </summary>
        public static string GalaxyNameToFileNameWithCul(Cul cul, string galaxy)
        {
            List<string> allTheCulturesOfTheCulturePair = ExString.exSplit(galaxy, "_");
            allTheCulturesOfTheCulturePair.Add(cul.LCID.ToString());
            return ExString.exJoin("-$", galaxy, ExString.exJoin("_", allTheCulturesOfTheCulturePair)) + ".xml";
        }
        public FilterSLData(string cv, string sl, ProjektFilesFolderSrcTgtAbs pf, TblFmt tblfmt, MatchOpts mo)
        {
            this.MatchOptions = mo;
            this.TableFormat = tblfmt;
            plugin = cv;
            SourceLanguage = sl;
            FileCollection = pf;
        }

        public string SourceLanguage { get; private set; }
        public ProjektFilesFolderSrcTgtAbs FileCollection { get; private set; }
        /// <summary>
        /// Set by each subclass's constructor; FilterSLDataIntouch passes "intouchxmlwin".
        /// </summary>
        public string plugin { get; private set; }
        public TblFmt TableFormat { get; private set; }
        public MatchOpts MatchOptions { get; private set; }
        public abstract JObj ToJson();
    }

    public class FilterSLDataIntouch : FilterSLData
    {
        public static FilterSLDataIntouch FromJSON(JObj jo)
        {
            // If "Params" is not a JObj, pars is null.
            JObj pars = jo["Params"] as JObj;
            bool compareResults = ExtJ.getBoolOrSubs(jo, "CompareResults", false);
            bool PreferCompactTags = ExtJ.getBoolOrSubs(jo, "PreferCompactTags", false);

            // Folders come first and Files second, matching the parameter order of
            // ExProjektFilesFolderSrcTgtAbs.FromJson.
            ProjektFilesFolderSrcTgtAbs cse = ExProjektFilesFolderSrcTgtAbs.FromJson(jo["Folders"], jo["Files"]);
            MatchOpts matchops = MatchOpts.FromJson(pars["MatchOptions"]);
            TblFmt tblfmt = TblFmt.FromJson(pars["Format"]);
            // Either culture falls back to LCID 127 when its key is absent.
            Cul cSrc = CulFac.FromLCID(ExtJ.getIntOrSubs(pars, "QuellCulture", 127), false);
            Cul cTgt = CulFac.FromLCID(ExtJ.getIntOrSubs(pars, "ZielCulture", 127), false);
            CulPair culs = new CulPair(cSrc, cTgt);
            return new FilterSLDataIntouch(ExtJ.getJStr(pars, "Dateiname"), cse, tblfmt, matchops, compareResults, PreferCompactTags, culs
                , ExtJ.getStrDicOrSubs(pars, "SheetNameToFileName", null));
        }

        public override JObj ToJson()
        {
            JObj jco_cse = new JObj();

            jco_cse.Add("CompareResults", Show);
            jco_cse.Add("PreferCompactTags", ClosedTags);
            // Deconstructed as (files, folders) because ExProjektFilesFolderSrcTgtAbs.ToJson
            // returns them in that order.
            var (jfi, jfo) = ExProjektFilesFolderSrcTgtAbs.ToJson(FileCollection);
            jco_cse.Add("Folders", jfo);
            jco_cse.Add("Files", jfi);
            JObj jpars = new JObj();
            // SourceLanguage holds the "Dateiname" value, because FromJSON passes it as the sl
            // argument.
            jpars.Add("Dateiname", SourceLanguage);

            jpars.Add("Format", TblFmt.ToJson(TableFormat));
            jpars.Add("MatchOptions", MatchOpts.ToJson(MatchOptions));
            // With a map present, QuellCulture and ZielCulture are omitted, so FromJSON later
            // restores 127 for both.
            if (sheetToFile != null)
            {
                jpars.Add("SheetNameToFileName", sheetToFile);
            }
            else
            {
                jpars.Add("QuellCulture", Culs.Src.LCID);
                jpars.Add("ZielCulture", Culs.Tgt.LCID);
            }

            jco_cse.Add("Params", jpars);
            return jco_cse;
        }
        /// <summary>
        /// Serialised under "CompareResults".
        /// </summary>
        public bool Show { get; private set; }
        /// <summary>
        /// enhaelt die Tags eine kompakte Darstellung?
        /// </summary>
        public bool ClosedTags { get; private set; }
        /// <summary>
        /// When null, "SheetNameToFileName" is left out of ToJson's output.
        /// </summary>
        public Dictionary<string, string> sheetToFile { get; private set; }
        public CulPair Culs { get; private set; }


        public FilterSLDataIntouch(string sl, ProjektFilesFolderSrcTgtAbs pf, TblFmt tblfmt, MatchOpts mo, bool show, bool closedTags, CulPair cp, Dictionary<string, string> sheetToFile = null)
            : base("intouchxmlwin", sl, pf, tblfmt, mo)
        {
            this.sheetToFile = sheetToFile;
            // A null pair becomes CulPair(127, 127), the same default FromJSON uses for missing
            // culture keys.
            this.Culs = cp ?? new CulPair(127, 127);
            this.Show = show;
            this.ClosedTags = closedTags;
        }
    }
}
