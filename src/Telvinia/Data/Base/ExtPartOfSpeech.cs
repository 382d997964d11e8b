/*
 * Helpers for the PartOfSpeech flag enum, in the manner of ExtTermType: display-name and icon
 * tables, combo box items, flag coverage and parsing of stored or TBX names.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Telvinia.Component;

namespace Telvinia.Data.Base
{
    public static class ExtPartOfSpeech
    {
        /// <summary>
        /// Display names of the single parts of speech: no texts ship for them, so the enum names stand.
        /// </summary>
        public static readonly Dictionary<PartOfSpeech, string> posToFrd = new PartOfSpeech[]
        {
            PartOfSpeech.Unspecified, PartOfSpeech.Noun, PartOfSpeech.Verb, PartOfSpeech.Adjective,
            PartOfSpeech.Adverb, PartOfSpeech.Preposition, PartOfSpeech.ProperNoun
        }.ToDictionary(p => p, p => p.ToString());

        /// <summary>
        /// Icons keyed by the enum name, as ExtTermType.TermTypStrToBitmap; no part-of-speech icons ship.
        /// </summary>
        public static readonly SortedDictionary<string, Image> POSStrToBitmap = new SortedDictionary<string, Image>();

        public static List<BrabevioItem<PartOfSpeech>> getBRABEVIOItems()
        {
            return posToFrd.getBRABEVIOItems();
        }

        public static string toFrdly(this PartOfSpeech pos)
        {
            return posToFrd.ContainsKey(pos) ? posToFrd[pos] : pos.ToString();
        }

        /// <summary>
        /// True if every flag of pos is set in all.
        /// </summary>
        public static bool Covers(this PartOfSpeech all, PartOfSpeech pos)
        {
            return (all & pos) == pos;
        }

        /// <summary>
        /// Parses a stored name ("Noun") or a TBX one ("noun", "properNoun"), ignoring case.
        /// </summary>
        public static PartOfSpeech toEnumPOS(this string s)
        {
            return (PartOfSpeech)Enum.Parse(typeof(PartOfSpeech), s, true);
        }
    }
}
