/*
 * Manages the cultures of a document. Each CultureEntry pairs an internal culture and its string
 * with an optional effective culture, plus source, target and visibility flags. CulEntryColl keeps
 * entries in insertion order, so list positions serve as indexes. Most lookups compare effective
 * cultures through BelnerenCul.STRICT. Reference cultures, marked by asterisks in their string,
 * can be turned into plain ones in place or as copies for import. The LanguageTexts extensions
 * convert that type's culture identifiers into Cul objects.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Telvinia.Component;
using Telvinia.Resources;


namespace  Telvinia.Data.Base
{
	public static class ExCulPair
	{ 
		/// <summary>
		/// Reads the JSON fields QuellCulture and ZielCulture as IETF tags for the source and
		/// target cultures.
		/// </summary>
		public static CulPair ToJSONCulPair(this JObj j) => new CulPair(CulFac.FromIETF(j.getJStr("QuellCulture"), false), CulFac.FromIETF(j.getJStr("ZielCulture"), false));
	}



	public class CulEntryColl 
	{
		/// <summary>
		/// Uses the effective cultures; throws if either the source or the target entry is missing.
		/// </summary>
		public CulPair toCulPairEff => new CulPair(Src.Eff, Tgt.Eff);

		public void xFormRefs() 
		{
            // If two entries share an effective tag, nothing is converted at all.
            if (hasDuplicates) return;
            foreach (CultureEntry c in getAllCuls()) 
				c.XFormToNon();
        }
		public IEnumerable<CultureEntry> getAllCuls() => culs.AsEnumerable();

		readonly List<CultureEntry> culs = new List<CultureEntry>();

		public Dictionary<string, int> getIETFToIndex() 
		{
			Dictionary<string, int> dic = new Dictionary<string, int>();
            int i = 0;
            // The key is Eff.Name; a second entry with the same name makes Add throw.
            foreach (CultureEntry c in culs)
                dic.Add(c.EffName, i++);
            return dic;
		}

		public List<CultureEntry> getRefs() 
		{
			List<CultureEntry>r = new List<CultureEntry>(culs);
            // Works on a copy, so the collection itself is not changed.
            r.RemoveAll(p => !p.Int.isRef);
			return r;
		}

        public List<CultureEntry> getNonRefs()
        {
            List<CultureEntry> r = new List<CultureEntry>(culs);
            r.RemoveAll(p => p.Int.isRef);
            return r;
        }

		/// <summary>
		/// Builds a new entry from the string with asterisks trimmed from both ends, for example
		/// "*en-US" becomes "en-US". Flags and any effective culture are not copied.
		/// </summary>
		public CultureEntry refToNon(CultureEntry ce) => new CultureEntry(CulFac.FromIETF(ce.IntCulStr.Trim('*'), false), ce.IntCulStr.Trim('*'));

        /// <summary>
        /// With no reference entry, the non-references are returned. With more than one, it throws.
        /// With exactly one, it is dropped if a non-reference already has the same LCID; otherwise
        /// its plain copy is put first. For example, refs [*en] and nonrefs [de, fr] give [en, de,
        /// fr].
        /// </summary>
        public List<CultureEntry> getCulsForImport()
		{
			List<CultureEntry> refs = getRefs();

            List<CultureEntry> nonrefs = getNonRefs();
			if (refs.Count < 1) 
				return nonrefs;

			if(refs.Count > 1) 
				throw null;

            if (nonrefs.Any(p => p.Int.LCID == refs[0].Int.LCID))
				return nonrefs;
			
			List<CultureEntry> r = new List<CultureEntry>(nonrefs);
			CultureEntry ce = refToNon(refs[0]);
			r.Insert(0, ce);
			return r;
		}

		public bool hasDuplicates 
		{ 
			get 
			{
				List<string> l = new List<string>();
				foreach(CultureEntry c in culs) 
				{
					// Tags are compared as plain strings, so entries that STRICT would treat
					// differently can still count as duplicates when their tags match.
					if (l.Contains(c.Eff.IetfLanguageTag))
						return true;
					l.Add(c.Eff.IetfLanguageTag);
                }
				return false;
			}
		}

		public bool hasRef => culs.Any(p=>p.Int.isRef);
		/// <summary>
		/// True only when both a source and a target entry exist with non-null effective cultures.
		/// </summary>
		public bool hasCuls => hasSrcCul && hasTgtCul2;
		public bool hasSrcCul => Src != null && Src.Eff != null;
		public bool hasTgtCul2 => Tgt != null && Tgt.Eff != null;
		public int Count => culs.Count;

		public CultureEntry this[int i] => culs[i];

		public CultureEntry this[string internalculture]
		{
			get
			{
				// Exact, case-sensitive match on the stored internal string; the first match wins
				// and null means not found.
				foreach (CultureEntry ce in culs)
					if (ce.IntCulStr.Equals(internalculture))
						return ce;
				return null;
			}
		}

		public CultureEntry this[Cul internalculture]
		{
			get
			{
				foreach (CultureEntry ce in culs)
					if (ce.Int.Equals(internalculture))
						return ce;
				return null;
			}
		}

		public CultureEntry Src 
		{
			get
			{
				// Returns the first flagged entry. SetSrc can flag several entries when their
				// effective cultures match.
				foreach (CultureEntry ce in culs)
					if (ce.IsSourceCulture)
						return ce;
				return null;
			}
		}

		public Cul SecondSourceCulture
		{
			get
			{
				// The first visible entry that is neither source nor target, or null.
				foreach (CultureEntry c in culs)
					if (!c.IsSourceCulture && !c.IsTargetCulture && c.IsVisible)
						return c.Eff;
				return null;
			}
		}

		public CultureEntry Tgt 
		{
			get
			{
				foreach (CultureEntry ce in culs)
					if (ce.IsTargetCulture)
						return ce;
				return null;
			}
		}

		public List<CultureEntry> AdditionalSourceCultures
		{
			get
			{
				List<CultureEntry> l = new List<CultureEntry>();
				// Unlike SecondSourceCulture, this list also includes hidden entries.
				foreach (CultureEntry ce in culs)
					if (!ce.IsSourceCulture && !ce.IsTargetCulture)
						l.Add(ce);
				return l;
			}
		}



		public CultureEntry AddInternalCulture(Cul cul, string culturestring)
		{
			CultureEntry ce = new CultureEntry(cul, culturestring);
			culs.Add(ce);
			return ce;
		}

		public void SetSrc(Cul cul, bool forceVisible)
		{
			// Matching is by effective culture. Every other entry loses the source flag, so the
			// source moves rather than being added. Other entries keep their visibility.
			foreach (CultureEntry ce in culs)
				if (BelnerenCul.STRICT.Equals(ce.Eff, cul))
				{
					ce.IsSourceCulture = true;
					if (forceVisible)
						ce.IsVisible = true;
				}
				else
				{
					ce.IsSourceCulture = false;
				}
		}

		public void SetSrc(Cul cul)
		{
			foreach (CultureEntry ce in culs)
				if (BelnerenCul.STRICT.Equals(ce.Eff, cul))
				{
					// Unlike the overload above, this one always makes the matched entry visible.
					ce.IsSourceCulture = ce.IsVisible = true;
				}
				else
				{
					ce.IsSourceCulture = false;
				}
		}

		public void SetTgt(Cul cul)
		{
			// The source flag is left alone, so one entry can end up as both source and target.
			foreach (CultureEntry ce in culs)
				if (BelnerenCul.STRICT.Equals(ce.Eff, cul))
				{
					ce.IsTargetCulture = ce.IsVisible = true;
				}
				else
				{
					ce.IsTargetCulture = false;
				}
		}

		public void HideAll()
		{
			foreach (CultureEntry ce in culs)
				ce.IsVisible = false;
		}

		public void SetVisible(Cul cul, bool visible)
		{
			foreach (CultureEntry ce in culs)
				if (BelnerenCul.STRICT.Equals(ce.Int, cul))
				{
					ce.IsVisible = visible;
				}
		}

		public bool IsVisible(Cul cul)
		{
			foreach (CultureEntry ce in culs)
				if (BelnerenCul.STRICT.Equals(ce.Eff, cul))
					return ce.IsVisible;
			return false;
		}

		public void SetEffectiveCulture(Cul intc, Cul effc)
		{
			// Every entry with a matching internal culture gets the new effective culture.
			foreach (CultureEntry ce in culs)
				if (BelnerenCul.STRICT.Equals(ce.Int, intc))
					ce.SetEff(effc);
		}

		public int GetIntIndex(CultureEntry ce) => GetIntIndex(ce.Int);

		private int GetIntIndex(Cul cul)
		{
			for (int i = 0; i < culs.Count; i++)
				if (BelnerenCul.STRICT.Equals(culs[i].Int, cul))
					return i;
			// -1 means no entry matches; HasIntCul relies on this.
			return -1;
		}

		public int GetEffIndex(CultureEntry cul) => GetEffIndex(cul.Eff);

        public int GetEffIndex(Cul cul)
		{
			for (int i = 0; i < culs.Count; i++)
				if (BelnerenCul.STRICT.Equals(culs[i].Eff, cul))
					return i;
			return -1;
		}

		public bool HasIntCul(Cul c) => GetIntIndex(c) > -1;

		public bool HasIntCul(string culturestring)
		{
			foreach (CultureEntry ce in culs)
				if (ce.IntCulStr.Equals(culturestring))
					return true;
			return false;
		}

		public bool HasEffCul(Cul c) => GetEffIndex(c) > -1;
	}

	/// <summary>
	/// An internal culture with its source string, plus an optional effective override and UI
	/// flags. Equality compares effective cultures only.
	/// </summary>
	public class CultureEntry : IEquatable<CultureEntry>
	{
		public void XFormToNon() 
	    {
            // Int is replaced by its unreferenced form and the asterisks are trimmed. If no
            // effective culture was set, Eff follows the new Int.
            if (Int.isRef)
			{
				Int = Int.unRefered;
	            IntCulStr = IntCulStr.Trim('*');
            }
        }

		private string GetEffColName(Cul cul)
		{
			// A null culture gives a null column name.
			return cul != default ? cul.ColNameText: default;
		}

        public string GetIntColName()
		{
			return GetEffColName(Int);
		}

		public string GetEffColName()
		{
			return GetEffColName(Eff) ;
		}

		/// <summary>
		/// These shortcuts all go through Eff, which is Int when no override exists.
		/// </summary>
		public TextInfo EffTextInfo => Eff.TextInfo ;

        public int EffANSICodePage => EffTextInfo.ANSICodePage;
		public int EffOEMCodePage => EffTextInfo.OEMCodePage;

		public string EffName => Eff.Name ;

		public string EffDispName => Eff.DisplayName;

        public Cul Int { get; private set; }
		public void SetEff(Cul ci) => Eff = ci;
		public void SetEffCul(string s) => SetEff(CulFac.FromIETF(s, false));
		public void SetIntCul(Cul ci) => Int = ci;

        public CultureEntry(Cul intcul, string intculturestring)
		{
			this.Int = intcul ;
			this.IntCulStr = intculturestring;
		}

		public string IntCulStr { get; private set; }
		private Cul eff;
		/// <summary>
		/// Setting null restores the fallback to Int.
		/// </summary>
		public Cul Eff { get => eff ?? Int; internal set => eff = value; }
		public bool IsSourceCulture { get; internal set; }
		public bool IsTargetCulture { get; internal set; }
		public bool IsVisible { get; internal set; }

        public override string ToString() => ($"({IntCulStr} / Eff: {Eff} / Int {Int})");

        /// <summary>
        /// Internal culture, internal string and flags take no part in equality.
        /// </summary>
        public bool Equals(CultureEntry other) => BelnerenCul.STRICT.Equals(this.Eff, other.Eff) ;
	}

	public static class ExtLanguageText 
	{
        public static Cul[] getCulArr(this LanguageTexts lts) => lts.Culs.Select(p => CulFac.FromSG(p, false)).ToArray(); 
        public static List<Cul> getCuls(this LanguageTexts lts) => lts.Culs.Select(p => CulFac.FromSG(p, false)).ToList();

		public static string GetText(this LanguageTexts lts,  string k, Cul c) => lts.GetTextX(k, c.SGCul);

        /// <summary>
        /// A null LanguageTexts gives null instead of throwing.
        /// </summary>
        public static Cul getCurrentCulture(this LanguageTexts lts) 
		{
			return lts == default? null: CulFac.FromSG(lts.CurrentCulture, false);
        }
	}
}
