/*
 * Builds Cul objects from locale ids, language and region numbers, IETF tags, column names and
 * CultureInfo values. A trailing '*' on a tag, or the isRef argument, marks the culture as a
 * reference. CulFac2 wraps two of these factories for callers that want an error mark and a null
 * result instead of an exception.
 */
using Telvinia.Component;

using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Resources;

namespace Telvinia.Data.Base {
    public class CulFac2 {
        public provs pr { get; protected set; }
        public ErrHnd eh => pr.eh;
        public AsyncIF tg => pr.tg;
        public CulFac2(provs pr) { this.pr = pr; }
        public Cul Cre(string fn, int i) {
            try {
                return CulFac.FromLCID(i);
            }
            catch (Exception ex) {
                eh.mark($"{fn}: Culture {i.ToString()} not recognized", ex);
                return null;
            }
        }

        public Cul Cre(string fn, string tc) {
            try {
                // Whatever eh.Err does, any exception raised inside the try, from it or from
                // parsing, is caught below and yields null.
                if (tc.exIsNullOrWS()) { eh.Err("Culture: Empty Space"); }
                return CulFac.FromIETFRef(tc);
            }
            catch (Exception ex) {
                eh.mark($"{fn}: Culture {tc} not recognized", ex);
                return null;
            }
        }
    }

    public static class CulFac {
        public static readonly Regex zzz;

        public static Cul FromLng_Reg(Int32 lng, Int32 reg, Boolean isRef = false) {
            Int32 lcid = Cul.MakeLangID(lng, reg);
            return new Cul(lcid, isRef);
        }

        public static Cul FromLCID(String lcid, Boolean isRef = false) {
            // Int32.Parse throws on text that is not a decimal integer.
            return FromLCID(Int32.Parse(lcid), isRef);
        }

        public static Cul FromLCID(Int32 lcid, Boolean isRef = false) {
            return new Cul(lcid, isRef);
        }

        public static Cul FromIETF(this String ietf, Boolean isRef = false) {
            return new Cul(ietf, isRef);
        }

        public static Cul FromIETFNeutral(this String ietf, Boolean isRef = false) {
            // Only two-character tags are accepted; throw null raises a NullReferenceException.
            if (ietf.Length != 2) { throw null; }
            // The tag's LCID plus 1024 is turned into a Cul, and that Cul's LCID is the one used.
            Int32 nlcid = FromIETF(ietf).LCID + 1024;
            Int32 lcid = FromLCID(nlcid).LCID;
            return new Cul(lcid, isRef);
        }

        /// <summary>
        /// Unanchored, so it matches anywhere in a string: two or three lowercase letters, a
        /// hyphen, and two or three letters. TIACul instead requires an uppercase region and allows
        /// one trailing '*'.
        /// </summary>
        public static readonly Regex CUL = new Regex(@"[a-z]{2,3}-[A-Za-z]{2,3}", RegexOptions.Compiled);
        public static readonly Regex TIACul = new Regex(@"[a-z]{2,3}-[A-Z]{2,3}[*]{0,1}", RegexOptions.Compiled);

        public static Cul FromColName(this String colName, Boolean isRef = false) {
            // Names without the "txt|" prefix yield null; otherwise the culture part from
            // ExCol.getColSplit is parsed.
            if (!colName.StartsWith("txt|")) { return null; }
            return FromIETF(ExCol.getColSplit(colName).Cul, isRef);
        }

        public static Cul FromIETFRef(this String ietfref) {
            // "de-DE*" gives FromIETF("de-DE", true); TrimEnd strips every trailing asterisk, so
            // "de-DE**" also becomes "de-DE".
            var b = ietfref.EndsWith("*");
            return FromIETF(ietfref.TrimEnd(new Char[] { '*' }), b);
        }

        public static Cul FromSG(CultureInfo cul, Boolean isRef = false) {
            return new Cul(cul, isRef);
        }
    }
}
