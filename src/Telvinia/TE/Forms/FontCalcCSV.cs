/*
 * Builds a text size calculator from a CSV table of per-character widths and heights, and measures
 * a string by summing those widths; characters outside the table count with the table's average
 * size.
 */
using System.Collections.Generic;
using System.Drawing;

using Telvinia.Data.Base;

namespace Telvinia.TE.Forms
{
    public class FontCalcCSV : FontCalc
    {
        private Size avgSize;

        public static FontCalc parseCSV(FontInfoRaw fir)
        {
            // one line per character: code, width, height
            var data = fir.fontdata.Split(new char[] { '\n' });

            // Lines that do not split into exactly three fields are skipped. Each kept line needs
            // integer fields and a code not seen before, since int.Parse throws on other text and
            // Dictionary.Add throws on a duplicate key; for example, "65,10,20" maps 'A' to 10 by
            // 20.
            var chars = new Dictionary<char, Size>();

            foreach (string line in data)
            {
                string[] l = line.Split(new char[] { ',' });
                if (l.Length != 3)
                {
                    continue;
                }

                //add info to the dictionary
                chars.Add((char)int.Parse(l[0]), new Size(int.Parse(l[1]), int.Parse(l[2])));
            }

            return new FontCalcCSV(fir.fontref, chars);
        }

        public override string FontType
        {
            get
            {
                return "csv";
            }
        }

        /// <summary>
        /// The average is the integer mean of all entries: (10,20) and (7,15) sum to (17,35) and
        /// give (8,17).
        /// </summary>
        public FontCalcCSV(string id, Dictionary<char, Size> chars) : base(id)
        {
            Chars = chars;
            avgSize = new Size();
            foreach (KeyValuePair<char, Size> entry in this.Chars)
            {
                avgSize += entry.Value;
            }
            avgSize.Width /= this.Chars.Count;
            avgSize.Height /= this.Chars.Count;
        }

        public Dictionary<char, Size> Chars { get; private set; }

        public override bool IsValid(string text)
        {
            foreach (char c in text)
            {
                if (!Chars.ContainsKey(c))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Widths add up and the height is the tallest one: "AB" with A=(10,20) and B=(6,14) gives
        /// (16,20), and empty text gives (0,0).
        /// </summary>
        public override Size CalcSize(string text)
        {
            var size = new Size();

            foreach (char c in text)
            {
                if (Chars.ContainsKey(c))
                {
                    size.Width += Chars[c].Width;
                    size.Height = System.Math.Max(size.Height, Chars[c].Height);
                }
                else
                {
                    // character unknown: take average size
                    size.Width += avgSize.Width;
                    size.Height = System.Math.Max(size.Height, avgSize.Height);
                }
            }
            return size;
        }
    }
}
