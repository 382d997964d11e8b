using System.Collections.Generic;
using Telvinia.Str;

namespace Telvinia.Data.Base
{
    /// <summary>the words of one segment, in their order</summary>
    public class SplitDocWords : List<WordEntryEx>
    {
        public SplitDocWords(IEnumerable<WordEntryEx> words) : base(words) { }
    }
}
