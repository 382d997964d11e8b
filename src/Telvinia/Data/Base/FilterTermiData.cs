/*
 * Holds one set of term-entry filter settings: text and category strings with their
 * case-sensitivity flags, plus the term types and parts of speech left shown. Every setter is
 * private, so values are fixed by the constructor, and the parameterless one passes empty strings,
 * no sensitivity and All for both sets. Ordering and both equality checks go through
 * BelnerenFilterTermiData.I.
 */
using Telvinia.Component;

namespace Telvinia.Data.Base {
    public class FilterTermiData : System.IComparable<FilterTermiData> {
        #region 構築・破棄：

        public FilterTermiData() : this(string.Empty, false, string.Empty, false, TermType.All, PartOfSpeech.All) { }

        public FilterTermiData(string txt, bool txtSens, string cat, bool catSens,
          TermType typesUnfiltered, PartOfSpeech POSUnfiltered) {
            ShownTyps = typesUnfiltered;
            ShownPOSs = POSUnfiltered;
            // Both use flags are set true here and nothing else sets them, so isClear always
            // checks Txt and Cat.
            useTxt = true;
            useCat = true;
            snsTxt = txtSens;
            snsCat = catSens;
            Cat = cat;
            Txt = txt;
        }

        #endregion

        #region プロパティ：

        public
        TermType
        ShownTyps { get; private set; } = TermType.All;

        public
        PartOfSpeech
        ShownPOSs { get; private set; } = PartOfSpeech.All;

        public
        bool
        useTxt { get; private set; } = false;

        public
        bool
        snsTxt { get; private set; } = false;

        public
        string
        Txt { get; private set; } = string.Empty;

        public
        bool
        useCat { get; private set; } = false;

        public
        bool
        snsCat { get; private set; } = false;

        public
        string
        Cat { get; private set; } = string.Empty;

        #endregion
        #region 判定プロパティ：

        /// <summary>
        /// Example: the default filter is clear, while a Txt of "a" or a ShownTyps other than
        /// TermType.All makes it not clear.
        /// </summary>
        public bool isClear {
            get {
                if (ShownPOSs == PartOfSpeech.All && ShownTyps == TermType.All) {
                    if ((!useTxt || Txt.exIsNullOrEmpty()) && (!useCat || Cat.exIsNullOrEmpty())) {
                        return true;
                    }
                }
                return false;
            }
        }

        #endregion

        public int CompareTo(FilterTermiData other) { return BelnerenFilterTermiData.I.Compare(this, other); }

        /// <summary>
        /// A null or non-FilterTermiData argument gives false before any comparison, while == hands
        /// both sides, nulls included, straight to the comparer.
        /// </summary>
        public override bool Equals(object obj) { return obj is FilterTermiData && CompareTo(obj as FilterTermiData) == 0; }

        public static bool operator ==(FilterTermiData f1, FilterTermiData f2) { return BelnerenFilterTermiData.I.Equals(f1, f2); }

        public static bool operator !=(FilterTermiData f1, FilterTermiData f2) { return !(f1 == f2); }
    }
}
