/*
 * Holds one filter whose settings are fixed in the constructor and compiled once into RxFilter,
 * which Check and CheckRaw reuse for every value. Equality compares all five settings.
 */
using System.Text.RegularExpressions;

using Telvinia.Data;

namespace Telvinia.Data.Base
{
    public class FilterTextData
    {

        public FilterTextData(string field, string filtertext, FilterMatchType mt = FilterMatchType.Indifferent, bool neg = false, bool caseSensitiv = false)
        {
            this.Field          = field;
            this.Negated        = neg;
            this.FilterText     = filtertext;
            this.CaseSensitive  = caseSensitiv;
            this.MatchType      = mt;
            // Built last because it reads the MatchType, FilterText and CaseSensitive properties,
            // which must already be set.
            this.RxFilter       = ExFilterMatchType.CreateRegex(MatchType, FilterText, CaseSensitive);
        }
        /// <summary>
        /// XOR flips the raw result when Negated: a matching value yields false and a non-matching
        /// one true.
        /// </summary>
        public bool Check(object value) => CheckRaw(value) ^ Negated;

        /// <summary>
        /// A null value is tested as the empty string.
        /// </summary>
        public bool CheckRaw(object value) => this.RxFilter.IsMatch((value ?? "").ToString());

        public System.Type Type { get; private set; }
        public string Field { get; private set; }
        public bool Negated { get; private set; }


        /// <summary>
        /// Ist der Filter derselbe?
        /// </summary>
        public static bool operator ==(FilterTextData a, FilterTextData b)
            => ReferenceEquals(a, b) ||
            (!ReferenceEquals(a, null) && !ReferenceEquals(b, null) &&
             a.Field == b.Field && a.Negated == b.Negated && a.FilterText == b.FilterText && a.CaseSensitive ==  b.CaseSensitive && a.MatchType == b.MatchType);

        public Regex RxFilter { get; private set; }

        public string FilterText { get; private set; }
        public bool CaseSensitive { get; private set; }
        public FilterMatchType MatchType { get; private set; }

        /// <summary>
        /// Uses only Field and FilterText, which filters equal under == always share, so hashes
        /// stay consistent with equality.
        /// </summary>
        public override int GetHashCode() => Field.GetHashCode() & FilterText.GetHashCode();

        public static bool operator !=(FilterTextData a, FilterTextData b) => !(a == b);

        public override bool Equals(object obj) =>  this == (obj as FilterTextData);
    }
}
