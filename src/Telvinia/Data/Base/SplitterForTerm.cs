using Telvinia.Str;

namespace Telvinia.Data.Base
{
    /// <summary>Splits a segment into the words the term matching works on</summary>
    public static class SplitterForTerm
    {
        public static SplitDocWords SplitWordsEx(TxtCul tc)
        {
            return new SplitDocWords(MultiwordStringOps.SplitWordsEx(tc.txt));
        }
    }
}
