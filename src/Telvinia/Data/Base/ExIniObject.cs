using System;
using System.Linq;

namespace Telvinia.Data.Base
{
    /// <summary>
    /// Keeps a data source's ini and its cultures in step: the ini maps each culture string of the
    /// file to the culture the editor uses for it (Languages, "&lt;culture&gt;#StringMapping") and
    /// holds the chosen source and target cultures.
    /// </summary>
    public static class ExIniObject
    {
        public static void InitIni(SessionIF s) { InitIni(s, s.DS); }

        /// <summary>gives every culture of the data source its mapped culture; unmapped ones are entered as they are</summary>
        public static void InitIni(SessionIF s, DSIF ds)
        {
            IniSectionLanguage lng = ds.IniObject.Language;
            foreach (CultureEntry ce in ds.CulCol.getAllCuls())
            {
                string map = lng.getStringMap(ce);
                if (map == null) lng.setStringMap(ce);
                else ds.CulCol.SetEffectiveCulture(ce.Int, CulFac.FromIETF(map, false));
            }
        }

        /// <summary>a new ini: the culture mappings and the (default) font of every culture</summary>
        public static void CreateDefaultIni(SessionIF s, DSIF ds)
        {
            InitIni(s, ds);
            foreach (CultureEntry ce in ds.CulCol.getAllCuls()) ds.IniObject.Cols.BuildIniFont(ce.Eff);
        }

        /// <summary>enters the data source's source and target culture where the ini has none yet;
        /// a file opened the first time has none chosen: its first culture is the source, the next one the target</summary>
        public static void SetCulturesInIni(SessionIF s)
        {
            IniSectionLanguage lng = s.DS.IniObject.Language;
            var effs = s.DS.CulCol.getAllCuls().Select(p => p.Eff).ToList();
            Cul src = s.DS.EffSrcCul ?? effs.FirstOrDefault();
            if (lng.getLngSrc() == null && src != null) lng.setLngSrc(src);
            Cul tgt = s.DS.EffTgtCul ?? effs.FirstOrDefault(p => p.Name != lng.getLngSrc()?.Split(',')[0]);
            if (lng.getLngTgt() == null && tgt != null) lng.setLngTgt(tgt);
        }

        /// <summary>true if every source and target culture the ini names is a culture of the data source</summary>
        public static bool CheckIniCompatibility(SessionIF s)
        {
            IniSectionLanguage lng = s.DS.IniObject.Language;
            var names = (lng.getLngSrc() ?? "").Split(',').Concat(new[] { lng.getLngTgt() ?? "" }).Where(p => p.Length > 0);
            try
            {
                return names.All(p => s.DS.CulCol.HasEffCul(CulFac.FromIETF(p, false)));
            }
            catch (ArgumentException)
            {
                return false;
            }
        }
    }
}
