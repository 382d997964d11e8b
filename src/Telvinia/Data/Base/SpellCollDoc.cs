/*
 * Stores spell-check word entries line by line. getLine returns null instead of throwing for an
 * index past the last line.
 */
using System.Collections.Generic;
using Telvinia.Str;

namespace Telvinia.Data.Base
{
    public class SpellCollLine : List<WordEntry>
    { }
    public class SpellCollDoc : List<SpellCollLine>
	{
		public SpellCollLine getLine(int line)
		{
			if (line >= this.Count) return null;
			return this[line];
		}
	}
}
