/*
 * Orders FilterTermiData items field by field through the base's belnerenPrp and offers one
 * ascending instance, I. Txt and Cat are compared ordinally, the sense and use values through
 * their own CompareTo, and the shown types and parts of speech by their integer values.
 */
using Telvinia.Component;

namespace Telvinia.Data.Base
{
    public class BelnerenFilterTermiData : BelnerenAbsInvertibleCls<FilterTermiData>
    {
        public static readonly BelnerenFilterTermiData I = new BelnerenFilterTermiData();
        private BelnerenFilterTermiData(bool asc = true) : base(asc) { }

        private int belnerenTxt(FilterTermiData x, FilterTermiData y) => string.CompareOrdinal(x.Txt, y.Txt);
        private int belnerenCat(FilterTermiData x, FilterTermiData y) => string.CompareOrdinal(x.Cat, y.Cat);
        private int belnerenSnsTxt(FilterTermiData x, FilterTermiData y) => x.snsTxt.CompareTo(y.snsTxt);
        private int belnerenSnsCat(FilterTermiData x, FilterTermiData y) => x.snsCat.CompareTo(y.snsCat);
        private int belnerenUseTxt(FilterTermiData x, FilterTermiData y) => x.useTxt.CompareTo(y.useTxt);
        private int belnerenUseCat(FilterTermiData x, FilterTermiData y) => x.useCat.CompareTo(y.useCat);
        /// <summary>
        /// Casting to int orders by the enums' numeric values, not by their names.
        /// </summary>
        private int belnerenTyp(FilterTermiData x, FilterTermiData y) => ((int)x.ShownTyps).CompareTo((int)y.ShownTyps);
        private int belnerenPOS(FilterTermiData x, FilterTermiData y) => ((int)x.ShownPOSs).CompareTo((int)y.ShownPOSs);

        public override int belneren(FilterTermiData x, FilterTermiData y)
        {
            // The argument order is the priority: Txt decides first, and ShownPOSs is reached only
            // when every other field ties.
            return belnerenPrp(x, y, belnerenTxt, belnerenCat, belnerenSnsTxt, belnerenSnsCat, belnerenUseTxt, belnerenUseCat, belnerenTyp, belnerenPOS);
        }
    }
}
