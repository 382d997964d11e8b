/*
 * View of the "Display" section: flags and numbers for showing whitespace, editing hidden items,
 * target highlighting and fonts. Each property reads its key with a default when the key is absent
 * and writes through to the IniObject on assignment, so no value is cached here.
 */
using Telvinia.Component;

namespace Telvinia.Data.Base
{
    public class IniSectionDisplay : IniSection
    {
        public IniSectionDisplay(IniObject i) : base(i, "Display") { }
        public bool showBlanks { get { return getBool("ShowBlanks", false); } set { setBool("ShowBlanks", value); } }
        public bool showLineFeeds { get { return getBool("ShowLineFeed", false); } set { setBool("ShowLineFeed", value); } }
        public bool showTabs { get { return getBool("ShowTab", false); } set { setBool("ShowTab", value); } }
        public bool showDirectional { get { return getBool("ShowDirectional", false); } set { setBool("ShowDirectional", value); } }
        public bool EDITHIDDEN { get { return getBool("EditHidden", false); } set { setBool("EditHidden", value); } }
        /// <summary>
        /// Built fresh on every get from HIGHLIGHT, HIGHLIGHTMODE and HIGHLIGHTPERCENT, so later
        /// setting changes do not alter a snapshot already taken.
        /// </summary>
        public Highlighting Highlighting
        {
            get { return new Highlighting(this.HIGHLIGHT, this.HIGHLIGHTMODE, this.HIGHLIGHTPERCENT); }
        }
        public int HIGHLIGHTPERCENT { get { return getInt("HighlightPercent", 100); } set { setInt("HighlightPercent", value); } }
        public int HIGHLIGHTABSOLUTE { get { return getInt("HighlightAbsolute", 20); } set { setInt("HighlightAbsolute", value); } }
        public bool HIGHLIGHT { get { return getBool("EnableTargetHighlight", false); } set { setBool("EnableTargetHighlight", value); } }
        public bool COMPAREBYLINES { get { return getBool("CompareByLines", false); } set { setBool("CompareByLines", value); } }
        public bool SINGLEFONT { get { return getBool("SingleFont", false); } set { setBool("SingleFont", value); } }
        public string getHLM1(DSIF ds) { return getHLM1(ds.HasLengthInfo); }
        /// <summary>
        /// Reads the raw mode string from the same "Display" section. When it is unset, the default
        /// is LengthInfo if the data has length information and Comparative otherwise.
        /// </summary>
        public string getHLM1(bool hasLen)
        {
            return Ini.GetSectionValue("Display", "HighlightMode", hasLen ? HighlightMode.LengthInfo.ToString() : HighlightMode.Comparative.ToString());
        }
        public HighlightMode HIGHLIGHTMODE
        {
            // An unset mode reads as ""; whenever toEnum throws on the stored value, Comparative
            // is returned.
            get { return Ini.GetSectionValue(Sec, "HighlightMode", "").toHighlightMode(HighlightMode.Comparative); }
            set { Ini.SetSectionValue(Sec, "HighlightMode", value.ToString()); }
        }
    }
}
