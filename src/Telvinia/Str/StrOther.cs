/*
 * Extension shorthands for string metrics: DistDamLev builds a new Damerau-Levenshtein metric for
 * each call, and DistQGrams reuses StrMetricQGrams1.I.
 */
namespace Telvinia.Str
{
    public static class StrOther
    {
        public static int DistDamLev(this string src,string tgt)=>new StrMetricDamerauLevenshtein().DistInt(src,tgt);
        public static float DistQGrams(this string src, string tgt) => StrMetricQGrams1.I.DistFlt(src,tgt);
    }
}
