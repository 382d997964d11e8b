/*
 * Extracts numbered `#define eingabeN "value"` entries from script text into a dictionary keyed by
 * N. Converters read numbers 5 and 6 for source and target, and rewrite entry 6 when saving.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions ;

namespace Telvinia.TE.DataSource.CVMore {
    public static class Sylenor {

        public static readonly Regex DefineSimpleRegex = new Regex("#define eingabe([0-9]+) \"(.+?)\"");
        /// <summary>
        /// Accepts any whitespace between the parts. The lazy `.+?` ends the value at the first
        /// closing quote, so a value is never empty and never contains a quote.
        /// </summary>
        public static readonly Regex DefineRegex = new Regex("#define" + "\\s+" + "eingabe([0-9]+)" + "\\s+" + "\"(.+?)\"");

        public static Dictionary<int, string> getDefs(string s)
        {
            var dRet = new Dictionary<int, string>();
            var mcol = DefineRegex.Matches(s);
            foreach(Match m in mcol)
            {
                string defNo = m.Groups[1].Value; //n
                string defValue = m.Groups[2].Value; //val
                // A number defined twice makes Add throw, so each define number may appear only
                // once in a script.
                dRet.Add(int.Parse(defNo), defValue);
            }
            return dRet;
        }

        public const String testScript = "#define eingabe5 \"30E1101-Weg-1 Fermenter.1  Medium:Frischluft  Quelle=Frischluft    Ziel=Spigots\"  #define eingabe6 \"30E1101-Weg-1 \"                                                    // Hier wird der Name des Antriebs in Landessprache geschrieben#define eingabe7 \"30E1101-Weg-1.Pdl\"                                                     // Hier wird der Name des INFO-Bild,s geschrieben;";
    }
}
