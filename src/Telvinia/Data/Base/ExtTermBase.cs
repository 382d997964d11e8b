/*
 * Extension methods that build a distance-based text matcher, version 1 or 2, between a term's
 * text and a word.
 */
namespace Telvinia.Data.Base
{
    public static class ExtTermBase
    {

        public static TextMatchWDistance CreMatchWV1(this TrmIF tb, TxtCul word)
        {
            // The original-case txt forms are compared only when the term is an abbreviation and
            // the word is upper-case only. In every other case, both lo forms are used.
            bool u = tb.isAbb && word.isUpOnly;
            return new TextMatchWDistanceV1(u ? tb.TxtCul.txt : tb.TxtCul.lo, u ? word.txt : word.lo);
        }
        public static TextMatchWDistance CreMatchWV2(this TrmIF tb, TxtCul word)
        {
            bool u = tb.isAbb && word.isUpOnly;
            return new TextMatchWDistanceV2(u ? tb.TxtCul.txt : tb.TxtCul.lo, u ? word.txt : word.lo);
        }

    }
}
