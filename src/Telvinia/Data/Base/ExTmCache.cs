/*
 * Turns the translation rows of a data source into an in-memory TM cache of TUTE units. Only rows
 * marked translatable are kept. Each unit gets an empty Guid, the row's texts for the culture pair
 * and the row's content type. The length-aware variants also map each unit to the row's non-empty
 * length reference and return both maps, with the highlighting, in a tmWithLength. Find searches a
 * cache linearly.
 */
using Telvinia;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.Data.Base {
	/// <summary>
	/// Bundles a raw TM cache with the map from its units to length references and the highlighting
	/// passed in by the caller.
	/// </summary>
	public class tmWithLength {
		public Highlighting hl {
			get;
			private set;
		}

		public TMRawCacheIF tm {
			get;
			private set;
		}

		public Dictionary<TUIF, string> tuToLenRef {
			get;
			private set;
		}

		public tmWithLength(TMRawCacheIF tm, Dictionary<TUIF, string> tuToLenRef, Highlighting hl) {
			this.tuToLenRef = tuToLenRef;
			this.tm = tm;
			this.hl = hl;
		}
	}
	public static class ExTMRawCache2 {
		/// <summary>
		/// Returns the first unit whose content type matches and whose text pair BelnerenTxtPair
		/// counts as equal, or the default (null) when none matches.
		/// </summary>
		public static TUIF Find(this TMRawCacheIF tm, TEContentType ct, TxtPair tp) {
			return tm.Rows.Where(p => p.ct == ct && BelnerenTxtPair.I.Equals(p.TxtPair, tp)).FirstOrDefault();
		}
		public static tmWithLength exDSRowsToExQTMwLen(this DSIF ds,PrgSinkIF ps,Highlighting hl) {
			var rows = ds.GetTranslations(ps).Rows.Cast<DataRow>().ToList();
			// Whether length references are read is decided once from the translation table, not
			// per row.
			return exDSRowsToExQTMwLen(ds.Filename,rows,ds.EffCuls,ps,ExDataRow.hasLenRef(ds.GetTranslations(ps)),hl);
		}
		public static TMRawCacheIF exDSRowsToExQTM(this DSIF ds,PrgSinkIF ps) {
			var rows = ds.GetTranslations(ps).Rows.Cast<DataRow>().ToList();
			// The progress total is the count of all rows, but Inc is called only for translatable
			// rows, so progress stops short of the total when some rows are skipped.
			ps.Reset(rows.Count);
			var r = new List<TUIF>();
			foreach (var row in rows) {
				if (row.getTranslatable()) {
					var x = row.getTxtsFF(ds.EffCuls);
					TUIF tu = new TUTE(Guid.Empty, x, ds.EffCuls, row.getCT(), null, false);
					r.Add(tu);
					ps.Inc();
				}
			}
			return new TMRawCache(ds.Filename, false, ds.EffCuls, r);
		}
		public static tmWithLength exDSRowsToExQTMwLen(string n, IEnumerable<DataRow> rows, CulPair cp, PrgSinkIF ps, bool hasLen,Highlighting hl) {
			var r = new List<TUIF>();
			ps.Reset(rows.Count());
			var dic_tu_to_lenref = new Dictionary<TUIF,string>();
			foreach (var row in rows) {
				if (row.getTranslatable()) {
					var x = row.getTxtsFF(cp);
					TUIF tu = new TUTE(Guid.Empty, x, cp, row.getCT(), null, false);
					r.Add(tu);
					// Length references are stored only when the table has them and the row's
					// value is not empty, so a unit may be missing from the map.
					if(hasLen)
					{
						var rowlr = row.getLenRef();
						if(!rowlr.exIsNullOrEmpty())
						{
							dic_tu_to_lenref.Add(tu,rowlr);
						}
					}
					ps.Inc();
				}
			}
			// The cache is named after the given name and marked with the same false flag as the
			// plain variant.
			return new tmWithLength(new TMRawCache(n, false, cp, r),dic_tu_to_lenref,hl);
		}
		public static TMRawCacheIF DSRowsToExQTM(string s, IEnumerable<DataRow> rows, CulPair cp, PrgSinkIF ps) {
			var r = new List<TUIF>();
			ps.Reset(rows.Count());
			foreach (var row in rows) {
				if (row.getTranslatable()) {
					var x = row.getTxtsFF(cp);
					TUIF tu = new TUTE(Guid.Empty, x, cp, row.getCT(), null, false);
					r.Add(tu);
					ps.Inc();
				}
			}
			return new TMRawCache(s, false, cp, r);
		}
	}
}
