/*
 * Converts DateTime values to and from the compact TMX form yyyyMMddTHHmmssZ, and holds a parsed
 * TMX body: its origin, source culture and units.
 */
using System;
using System.Collections.Generic;
using Telvinia.Component;

namespace Telvinia.Data.Base {
	public static class PFDTTMX {
		public static string ExTMXToString(this DateTime netDate) {
			// Local times are converted to UTC first; Unspecified values are written unchanged but
			// still get the Z suffix.
			if (netDate.Kind == DateTimeKind.Local) netDate = netDate.ToUniversalTime();
			return netDate.Year.ToString("D4") + netDate.Month.ToString("D2") + netDate.Day.ToString("D2") + "T" + netDate.Hour.ToString("D2") + netDate.Minute.ToString("D2") + netDate.Second.ToString("D2") + "Z";
		}

		/// <summary>
		/// Fixed offsets skip the T at index 8. The trailing Z is not read, so the result has Kind
		/// Unspecified. A string shorter than 15 characters makes Substring throw.
		/// </summary>
		public static DateTime ExTMXFromString(this string tmxDateString) => DateTime.Parse(string.Format("{0}. {1}. {2} {3}:{4}:{5}", tmxDateString.Substring(0, 4), tmxDateString.Substring(4, 2), tmxDateString.Substring(6, 2), tmxDateString.Substring(9, 2), tmxDateString.Substring(11, 2), tmxDateString.Substring(13, 2)), System.Globalization.CultureInfo.InvariantCulture);
	}

	public class TmxBody {
		public string TMOrigin;
		public Cul SrcCul;
		public List<TUIF> tus = new List<TUIF>();
	}
}
