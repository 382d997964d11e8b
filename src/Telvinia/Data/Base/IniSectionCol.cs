/*
 * Stores per-culture font settings in the "Columns" section under keys such as "de-DE#FontName",
 * "de-DE#FontSize" and "de-DE#FontStyle", and builds Font objects from them. BuildIniFont fills in
 * and saves a default for any missing value, so reading the font of a new culture also writes its
 * settings. When the Display section's SINGLEFONT flag is set, source text uses the target
 * culture's font.
 */
using Telvinia.Component;

using System.Drawing;

namespace Telvinia.Data.Base
{
    public class IniSectionCol : IniSection
    {
        public IniSectionCol(IniObject i) : base(i, "Columns") { }
        public void setFont(Cul cul, Font font) { setFont(cul, font.Name, font.Size, font.Style); }
        public void setFont(Cul cul, string name, float sz, FontStyle style)
        {
            setFONTNAME(cul, name);
            setFONTSIZE(cul, sz);
            setFONTSTYLE(cul, style);
        }
        public void setFONTNAME(Cul ce, string fn)
        {
            Ini.SetSectionValue(Sec, BuildIniName(ce.Name, "FontName"), fn);

        }
        public string getFONTNAME(Cul cul)
        {
            return Ini.GetSectionValue(Sec, BuildIniName(cul.Name, "FontName"));

        }
        public void setFONTSIZE(Cul cul, float sz)
        {
            // The size is written in the current culture's number format, and BuildIniFont reads
            // it back with float.Parse in the current culture, so both must run under the same
            // culture.
            Ini.SetSectionValue(Sec, BuildIniName(cul.Name, "FontSize"), sz.ToString());
        }
        public void setFONTSIZE(Cul cul, string sz)
        {
            Ini.SetSectionValue(Sec, BuildIniName(cul.Name, "FontSize"), sz);
        }
        public string getFONTSIZE(Cul cul) { return Ini.GetSectionValue(Sec, BuildIniName(cul.Name, "FontSize")); }
        public void setFONTSTYLE(Cul ce, FontStyle fs)
        {
            Ini.SetSectionValue(Sec, BuildIniName(ce.Name, "FontStyle"), fs.ToString());
        }
        public void setFONTSTYLE(Cul ce, string fs)
        {
            Ini.SetSectionValue(Sec, BuildIniName(ce.Name, "FontStyle"), fs);
        }
        public string getFONTSTYLE(Cul cul) { return Ini.GetSectionValue(Sec, BuildIniName(cul.Name, "FontStyle")); }
        /// <summary>
        /// The target font is built first; under SINGLEFONT the same Font instance serves both
        /// sides.
        /// </summary>
        public FontPair BuildIniFontPair(CulPair cp)
        {
            Font t = BuildIniFont(cp.Tgt);
            return new FontPair(Ini.Display.SINGLEFONT ? t : BuildIniFont(cp.Src), t);

        }
        public Font BuildIniFontSource(Cul src, Cul tgt) { return BuildIniFont(Ini.Display.SINGLEFONT ? tgt : src); }
        public Font BuildIniFontSource(CulPair cp) { return BuildIniFont(Ini.Display.SINGLEFONT ? cp.Tgt : cp.Src); }

        public Font BuildIniFont(Cul culture)
        {

            // A missing name defaults to SimSun for cultures whose name starts with "zh-" and to
            // Arial otherwise, and the default is written back.
            string fontname = getFONTNAME(culture); if (fontname == null) setFONTNAME(culture, fontname = culture.Name.StartsWith("zh-") ? "SimSun" : "Arial");
            // A missing size defaults to 11 and is stored in the same way.
            string fontsizeS = getFONTSIZE(culture); if (fontsizeS == null) setFONTSIZE(culture, fontsizeS = 11f.ToString());
            float fontsize = float.Parse(fontsizeS);
            string fontstyleS = getFONTSTYLE(culture); if (fontstyleS == null) setFONTSTYLE(culture, fontstyleS = FontStyle.Regular.ToString());
            // The style is stored as the enum name, e.g. "Regular", and parsed back with toEnum.
            FontStyle fontstyle = fontstyleS.toEnum<FontStyle>();
            return new Font(fontname, fontsize, fontstyle);
        }
    }
}
