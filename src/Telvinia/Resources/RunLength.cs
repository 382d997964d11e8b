/*
 * Maps a culture name to a run-length factor: an exact-match lookup in a fixed table, falling back
 * to 1.15 when the name is absent, with names starting with "de" fixed at 1. Factors above 1 are
 * stretched so that the ru-RU entry comes out at exactly 1.5, while factors at or below 1 pass
 * through unchanged.
 */
using System;
using System.Collections.Generic;

namespace Telvinia.Resources
{    
    public static class RunLength
    {
        private const double FallBackRunLength = 1.15;
        /// <summary>
        /// Keys match only by exact, case-sensitive string, so "ru" and "ru-RU" are separate
        /// entries with different values.
        /// </summary>
        private static readonly Dictionary<string, double> CultureToRunlength = new Dictionary<string, double> {
                {  "fr-FR", 1.1189174559030277d },
                {  "es-ES", 1.0358453547246076d },
                {  "cs-CZ", 1.0021003264201571d },
                {  "tr-TR", 0.9944649560216717d },
                {  "ru", 1.1440018854584022d },
                {  "es-CO", 0.9672642868576917d },
                {  "pt-PT", 1.111222697808306d },
                {  "el-GR", 1.1903902096499146d },
                {  "zh-TW", 0.5574068977198146d },
                {  "nl", 1.0469381281511905d },
                {  "fr-CH", 1.1866117216117216d },
                {  "nl-NL", 1.0157101414343144d },
                {  "nl-BE", 1.0143707657565182d },
                {  "sl-SI", 1.0743316031730488d },
                {  "hi-IN", 1.0073221757322175d },
                {  "el", 1.1748010330469616d },
                {  "ja-JP", 0.5673128499741827d },
                {  "pl-PL", 1.0769848177978363d },
                {  "da-DK", 0.9215701336610846d },
                {  "sv-SE", 0.9429545828083055d },
                {  "it-IT", 1.0945411227825843d },
                {  "kk-KZ", 1.278772378516624d },
                {  "ko-KR", 0.5396477629877693d },
                {  "sk-SK", 1.0131963292629464d },
                {  "en-GB", 0.9783400849078004d },
                {  "es-CL", 1.0035804187057333d },
                {  "de-DE", 0.9919019635946682d },
                {  "es-PE", 1.0190501403081484d },
                {  "pt-BR", 1.1437097182310914d },
                {  "tr", 1.0853310312769773d },
                {  "bg-BG", 1.1141308855649865d },
                {  "uk-UA", 1.0071821658427385d },
                {  "nb-NO", 0.9607390300230947d },
                {  "ru-RU", 1.1092878255887926d },
                {  "hr-HR", 1.0544385350456178d },
                {  "ro-RO", 1.1324957715686925d },
                {  "be-BY", 1.1897240546316084d },
                {  "ar-EG", 0.9962894248608535d },
                {  "en-US", 0.9769257851320697d },
                {  "hu-HU", 1.017808090466426d },
                {  "es-MX", 1.0957479203288718d },
                {  "zh-CN", 0.43271373166895927d },
                {  "fa-IR", 0.9328703703703703d }
            };

        private const double theoreticalRunlengthRussia = 1.5;

        /// <summary>
        /// Static initializers run in textual order, so this field must stay below the table;
        /// placed above it, calcFaktor would read a dictionary that is still null.
        /// </summary>
        private static readonly double adjustFactor = calcFaktor();

        private static double calcFaktor()
        {
            // With ru-RU at about 1.1093, the factor is 0.5 / 0.1093, roughly 4.575. Removing the
            // ru-RU key makes this lookup throw, and the class then fails to initialise.
            return (0.5 / (CultureToRunlength["ru-RU"] - 1));
        }

        public static double getRunLength(string ci)
        {
            // A null name throws here, and any name beginning with "de" returns 1 before the table
            // is consulted.
            if (ci.StartsWith("de"))
                return 1;
            double res = FallBackRunLength;
            if (CultureToRunlength.ContainsKey(ci))
                res = CultureToRunlength[ci];
            if (res > 1)
            {
                // Only the excess over 1 is scaled: ru-RU gives 0.1093 * 4.575 + 1 = 1.5, and the
                // 1.15 fallback gives about 1.686.
                res = (res - 1) * adjustFactor + 1;
            }
            return res;
        }
    } // RunLength
}
