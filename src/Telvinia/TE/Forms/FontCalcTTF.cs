/*
 * Measures text drawn in an installed font, built from data of the form "name,size", with the size
 * parsed in the invariant culture so "10.5" reads the same in every locale. All instances share
 * one Uniscribe context created when the class is first used, and every text counts as valid.
 */
using System;
using System.Drawing;

using Telvinia.Data.Base;
using Telvinia.Drawing.Text;

namespace Telvinia.TE.Forms
{
    public class FontCalcTTF : FontCalc
    {
        private static readonly IntPtr unicontext_ = Uniscribe.CreateContext();

        public static FontCalc parseTTF(FontInfoRaw fir)
        {
            // fontid: fontname, fontsize
            var data = fir.fontdata.Split(new char[] { ',' });

            return new FontCalcTTF(fir.fontref, data[0], float.Parse(data[1], System.Globalization.CultureInfo.InvariantCulture));
        }

        public override string FontType
        {
            get
            {
                return "ttf";
            }
        }

        public Font Font { get; private set; }

        /// <summary>
        /// Two specific font names are replaced by one other family, the second of them also in
        /// bold; FontFamily throws ArgumentException when the resulting family is not installed.
        /// </summary>
        public FontCalcTTF(string id, string fontname, float fontsize) : base(id)
        {
            string usedFontName = fontname;
            FontStyle fs = FontStyle.Regular;
            if (fontname == "Univers 57 Condensed")
            {
                usedFontName = "Frutiger CE 45 Light";
            }
            else if (fontname == "Univers 67 Condensed Bold")
            {
                usedFontName = "Frutiger CE 45 Light";
                fs = FontStyle.Bold;
            }
            var ff = new FontFamily(usedFontName);
            Font = new Font(ff, fontsize, fs, GraphicsUnit.Point);
        }

        public override bool IsValid(string text)
        {
            return true;
        }

        /// <summary>
        /// A temporary Control supplies a Graphics for measuring, and both are disposed once the
        /// size is returned.
        /// </summary>
        public override Size CalcSize(string text)
        {
            using (System.Windows.Forms.Control ctrl = new System.Windows.Forms.Control())
            {
                using (Graphics g = ctrl.CreateGraphics())
                {
                    return DocumentDraw.GetTextSize(unicontext_, g, Font, text, false);
                }
            }
        }
    }
}
