/*
 * Derives character and word facts from a text-with-culture: whether tc.lo has letters, digits or
 * whitespace, the words split out of it, and a packed Hash of these.
 */
using System.Collections.Generic;
using Telvinia.Str;
using System.Linq;
using Telvinia.Component;
namespace
	Telvinia.Data.Base
{
    public class TrmFlags:TrmFlagsIF
    {
		public TrmFlags(TxtCul tc)
		{
			hasLetter = tc.lo.Any(p => p.isLet());
			hasNumbers = tc.lo.Any(p => p.isDig());
			hasWS = tc.lo.Any(p=>p.isWS());
			Split = SplitterForTerm.SplitWordsEx(tc).Select(p=>p.word).ToList() ;
			WordCount = Split.Count;
			// WordCount fills the low bits and the three flags take bits 16, 17 and 18; for
			// example, two words with letters and whitespace give 2 | 1<<16 | 1<<18 = 327682.
			var i = 16;
			Hash=WordCount | 
				getBit(hasLetter,i++) | 
				getBit(hasNumbers,i++) | 
				getBit(hasWS,i++) | 
				0;
		}
		private int getBit(bool b, int i) => b ? 1<<i : 0;
		public List<string> Split { get; private set; }
		public int WordCount { get; private set; }
		public bool hasNumbers{ get; private set; }
		public bool hasSpecial{ get; private set; }
		public bool hasWS{ get; private set; }
		public bool hasLetter{ get; private set; }
		public int Hash{ get; private set; }
		public int Hash2{ get; private set; }
    }
}
