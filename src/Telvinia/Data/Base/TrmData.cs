/*
 * Holds the editable fields of a term, keeping text and culture together in a TxtCul from which
 * Flags is derived.
 */
using Telvinia.Component;
using System;

namespace Telvinia.Data.Base
{
	public class TrmData
	{
		private TxtCul tc;
		public static TrmData CreateDefault(Cul c) => new TrmData(c);
		public override string ToString() => ExString.exFmt("{0}: {1}", Typ, Txt);
		/// <summary>
		/// The default is a Term with unspecified part of speech, empty text, category and
		/// description, and default priority.
		/// </summary>
		public TrmData(Cul c) : this(TermType.Term,PartOfSpeech.Unspecified,c, string.Empty, string.Empty, string.Empty, Trm.DefPrio)
			
		{ }
		/// <summary>
		/// Copies the field values; Flags is recomputed from the text and culture rather than
		/// shared.
		/// </summary>
		public TrmData(TrmData td) : this(td.Typ, td.POS, td.Cul, td.Txt, td.Cat, td.Dsc, td.Pri)
		{}

		public TrmData(TermType Typ, PartOfSpeech POS, Cul cul, string txt, string cat, string dsc, int pri)
		{
			tc = new TxtCul(txt, cul);
			Flags = new TrmFlags(tc);
			Cat =cat;
			Dsc =dsc;
			this.Typ =Typ;
			this.POS =POS;
			Pri =pri;
		}
		public Cul Cul
		{
			get { return tc.cul; }
			// Changing Cul or Txt replaces the TxtCul and recomputes Flags, so the flags follow
			// the new text.
			set { tc = new TxtCul(Txt, value); Flags = new TrmFlags(tc); }
		}
		public string Dsc { get; set; }

		public string Cat { get; set; }
		public string Txt
		{
			get { return tc.txt; }
			set { tc = new TxtCul(value, Cul);Flags = new TrmFlags(tc); }
		}

		public TrmFlagsIF Flags { get; set; }
		public TermType Typ { get; set; }
		public PartOfSpeech POS { get; set; }
		public int Pri { get; set; }
	}
}
