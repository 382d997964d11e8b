/*
 * Helpers for the TermType flag enum: icon and display-name tables, parsing, flag combination,
 * inversion and matchability tests. ttsSingle lists the three single types, and Invert builds its
 * result only from them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Telvinia.Component;
using Telvinia.Resources;

namespace Telvinia.Data.Base
{
    public static class ExtTermType
    {
        public static readonly TermType[] ttsSingle = new TermType[] { TermType.Term, TermType.Abbreviation, TermType.NotTerm };
        public static readonly TermType[] tts = new TermType[] { TermType.All, TermType.matchable, TermType.NotTerm, TermType.Term, TermType.Abbreviation, TermType.trmNot, TermType.abbNot };

        public static readonly Dictionary<TermType, Bitmap> TermTypToBitmap = new Dictionary<TermType, Bitmap>
        {
             { TermType.Term, Telvinia.Resources.Resources.Book }
            ,{ TermType.Abbreviation, Telvinia.Resources.Resources.glasses }
            ,{ TermType.NotTerm, Telvinia.Resources.Resources.Bomb }
        };
        /// <summary>
        /// Holds the same icons keyed by the enum name, such as "Term". Static initializers run in
        /// textual order, so this field must stay below TermTypToBitmap, or it would read a null
        /// dictionary.
        /// </summary>
        public static readonly SortedDictionary<string, Image> TermTypStrToBitmap =
            TermTypToBitmap.ExCvKeySrt(p => p.ToString()).ExCvValSrt(p => (Image)p);

        /// <summary>
        /// Display names for the three single types only; getBRABEVIOItems builds the combo box items
        /// from this table.
        /// </summary>
        public static readonly Dictionary<TermType, string> posToFrd = new Dictionary<TermType, string>
			{
				{ TermType.Term,"Term"},
				{ TermType.NotTerm,"Unwort" },
				{ TermType.Abbreviation,"Abkürzung"}
			};

        public static readonly List<TermType> nondescs = new List<TermType>
			{
				TermType.Abbreviation,
				TermType.Term,
				TermType.NotTerm
			};
        public static readonly List<TermType> mtchable = new List<TermType>{
            TermType.Abbreviation,
            TermType.Term
        };

        public static List<BrabevioItem<TermType>> getBRABEVIOItems()
        {
            return posToFrd.getBRABEVIOItems();
        }
        /// <summary>
        /// Accepts only the exact values Abbreviation and Term; a combined value such as matchable
        /// is a separate key in the tables here and is rejected. isMatcheble gives the same answer
        /// through the mtchable list.
        /// </summary>
        public static Boolean isMatching(this TermType tt)
        {
            return tt == TermType.Abbreviation || tt == TermType.Term;
        }
        public static TermType toEnumTermType(this string s)
        {
            return s.toEnum<TermType>();
        }
        public static TermType toEnumTermType(this object o)
        {
            return o.toEnum<TermType>();
        }
        public static bool isMatcheble(this TermType tt)
        {
            return mtchable.Contains(tt);
        }
        public static bool ExCovered(this TermType wmt, TermType cover)
        {
            return ((int)wmt).ExCovered((int)cover);
        }
        public static bool ExCovering(this TermType cover, TermType wmt)
        {
            return ((int)cover).ExCovering((int)wmt);
        }
        /// <summary>
        /// ORs all given types together, starting from NONE; an empty sequence yields NONE.
        /// </summary>
        public static TermType Combine(IEnumerable<TermType> tts)
        {
            TermType r = TermType.NONE;

            foreach (var tt in tts)
            {
                r |= tt;
            }
            return r;
        }
        /// <summary>
        /// Starting from NONE, ORs in every type from ttsSingle that tt does not cover, as decided
        /// by ExCovering.
        /// </summary>
        public static TermType Invert(this TermType tt)
        {
            TermType r = TermType.NONE;
            foreach (TermType ti in ttsSingle)
            {
                if (!tt.ExCovering(ti))
                {
                    r |= ti;
                }

            }
            return r;
        }

        /// <summary>
        /// With no extra arguments, tt is returned unchanged.
        /// </summary>
        public static TermType Combine(this TermType tt, params TermType[] tts)
        {
            TermType r = tt;
            foreach (var ttx in tts)
            {
                r |= ttx;
            }
            return r;
        }

        #region Frd

        /// <summary>
        /// Display names for the single types and their combinations. getFrdly indexes this table
        /// directly, so a value missing from it, such as an arbitrary mix of bits, throws
        /// KeyNotFoundException.
        /// </summary>
        public static readonly SortedDictionary<TermType, string> ttToFrd
        = new SortedDictionary<TermType, string>
            {
                { TermType.NONE,"None"},
                { TermType.Term,"Term" },
                { TermType.Abbreviation,"Abk." },
                { TermType.NotTerm,"Unwort" },
                { TermType.trmNot,"Term / Unwort" },
                { TermType.abbNot,"Abk. / Unwort" },
                { TermType.matchable,"Term / Abk." },
                { TermType.All,"Alle" },
            };

        public static string getFrdly(this TermType tt)
        {
            return ttToFrd[tt];
        }

        /// <summary>
        /// Reverse lookup built from ttToFrd, so it must stay below that field for the same
        /// initialization-order reason.
        /// </summary>
        public static readonly SortedDictionary<string, TermType> FrdToTermtyp = ttToFrd.ExInvertSrt();
        /// <summary>
        /// A string that is not one of the display names maps to NONE instead of throwing.
        /// </summary>
        public static TermType toEnumTermTypeFrd(this string s)
        {
            return FrdToTermtyp.ContainsKey(s) ? FrdToTermtyp[s] : TermType.NONE;
        }



        #endregion
    }
}
