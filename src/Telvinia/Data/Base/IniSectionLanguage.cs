/*
 * View of the "Languages" section: the spell-check flag, source and target cultures, and
 * per-culture mapping and dictionary keys built with BuildIniName. The source and target culture
 * values can be reached through the SOURCE and Target properties and also through the
 * setLng/getLng methods; all of them use the same "SourceCulture" and "TargetCulture" keys.
 */
using Telvinia.Component;


namespace Telvinia.Data.Base
{
    public class IniSectionLanguage : IniSection
    {
        public IniSectionLanguage(IniObject i) : base(i, "Languages") { }

        /// <summary>
        /// Spell checking defaults to on when the key is absent.
        /// </summary>
        public bool SPELLCHECK { get { return getBool("EnableSpellCheck", true); } set { setBool("EnableSpellCheck", value); } }
        public string SOURCE
        {
            get { return get("SourceCulture", null); }
            set { set("SourceCulture", value); }
        }
        public string Target
        {
            get { return get("TargetCulture", null); }
            set { set("TargetCulture", value); }
        }
        /// <summary>
        /// The key is ce.IntCulStr plus "#StringMapping", and the value is ce.Int.Name.
        /// </summary>
        public void setStringMap(CultureEntry ce)
        {
            Ini.SetSectionValue(Sec, BuildIniName(ce.IntCulStr, "StringMapping"), ce.Int.Name);
        }

        public string getStringMap(CultureEntry ce)
        {
            return Ini.GetSectionValue(Sec, BuildIniName(ce.IntCulStr, "StringMapping"));
        }

        /// <summary>
        /// Stores the culture's own name under its mapping key, e.g. "de-DE#Mapping" = "de-DE".
        /// </summary>
        public void setLangMap(Cul cul)
        {
            Ini.SetSectionValue(Sec, BuildIniName(cul.Name, "Mapping"), cul.Name);
        }
        public string getLangMap(Cul cul)
        {
            return Ini.GetSectionValue(Sec, BuildIniName(cul.Name, "Mapping"));
        }
        /// <summary>
        /// Two cultures are stored comma-joined in the single SourceCulture value, e.g.
        /// "de-DE,en-US", which SOURCE and getLngSrc then return unchanged.
        /// </summary>
        public void setLngSrc(Cul cul, Cul cul2)
        {
            Ini.SetSectionValue(Sec, "SourceCulture", ExString.exFmt("{0},{1}", cul.Name, cul2.Name));
        }
        public void setLngSrc(Cul cul)
        {
            Ini.SetSectionValue(Sec, "SourceCulture", cul.Name);
        }
        public void setLngTgt(Cul cul)
        {
            Ini.SetSectionValue(Sec, "TargetCulture", cul.Name);
        }

        public string getLngSrc()
        {
            return Ini.GetSectionValue("Languages", "SourceCulture");
        }
        public string getLngTgt()
        {
            return Ini.GetSectionValue("Languages", "TargetCulture");
        }

        public void setDICT(Cul cul, string fn)
        {
            Ini.SetSectionValue(Sec, BuildIniName(cul.Name, "Dictionary"), fn);
        }
        /// <summary>
        /// A missing dictionary entry reads as an empty string rather than null.
        /// </summary>
        public string getDICT(Cul cul)
        {
            return Ini.GetSectionValue(Sec, BuildIniName(cul.Name, "Dictionary"), "");
        }
    }
}
