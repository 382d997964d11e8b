using System;
using Telvinia.Component;

namespace Telvinia.Data.Base
{
    /// <summary>
    /// Term filter of the term editor: a term passes when its type and part of speech are among the shown ones
    /// (All passes every term) and its text and category contain the filter's strings (case-sensitive when asked;
    /// an empty string passes every term).
    /// </summary>
    public class FilterTermi : TrmFilterIF
    {
        private readonly FilterTermiData d;

        public FilterTermi(FilterTermiData d)
        {
            this.d = d;
        }

        public bool TestSrc(TrmIF t) =>
            (d.ShownTyps == TermType.All || (t.Typ & d.ShownTyps) != 0)
            && (d.ShownPOSs == PartOfSpeech.All || (t.POS & d.ShownPOSs) != 0)
            && has(d.useTxt, d.Txt, d.snsTxt, t.Txt)
            && has(d.useCat, d.Cat, d.snsCat, t.Cat);

        private static bool has(bool use, string s, bool sns, string v) =>
            !use || s.exIsNullOrEmpty() || (v ?? "").IndexOf(s, sns ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase) >= 0;
    }
}
