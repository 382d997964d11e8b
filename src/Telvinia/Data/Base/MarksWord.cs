/*
 * Extends a word entry with match percentages that build up as overlapping matches are applied.
 * Each percentage starts at -1, meaning unset; the first value is taken as it is, and later values
 * keep either the minimum or the maximum according to keepMin. Match type flags are ORed together
 * over all updates, and offsetEx moves the offset left to include the prefix and leading
 * whitespace once those have been matched.
 */
using System;
using System.Linq;
using Telvinia.Str;

namespace Telvinia.Data.Base
{
    /// <summary>
    /// ein erweitertes Wort
    /// </summary>
    public class MarksWord : WordEntryEx
    {
        /// <summary>
        /// Maps true to keepMin and false to keepMax.
        /// </summary>
        private MarksWord(WordEntryEx we, int percent, WordMatchType matchType, bool keepMin) : this(we, percent, matchType, keepMin ? KeepPerc.min : KeepPerc.max) { }
        public MarksWord(WordEntryEx we, int percent, WordMatchType matchType, KeepPerc keepMin)
        : base(we.offset, we.word, we.leadingWS, we.trailingWS, we.prefix, we.suffix, we.LineNumber, we.WordIndexLine, we.LineOffset, we.wordIndexDoc)
        {
            this.keepMin = keepMin;
            // -1 marks every percentage as unset, so calcNewPerc takes the first value unchanged.
            this.WSTrailPercent = this.WSLeadPercent = this.trailingPercent = this.leadingPercent = this.linePercent = -1;
            this.updatePercentAndType(percent, matchType);
        }
        public KeepPerc keepMin { get; private set; }
        /// <summary>
        /// Every call updates linePercent. A leading match updates leadingPercent and any other
        /// match updates WSLeadPercent; a trailing match also updates trailingPercent. With
        /// keepMax, calls of 60 and then 80, both mid|leading, leave linePercent and leadingPercent
        /// at 80.
        /// </summary>
        public void updatePercentAndType(int newPercent, WordMatchType newType)
        {
            // Values must lie between 0 and 100 inclusive; a negative value would otherwise be
            // taken for the unset marker.
            if (newPercent < 0 || newPercent > 100) {
                throw new ArgumentOutOfRangeException();
            }
            this.linePercent = calcNewPerc(this.linePercent, newPercent);
            if (newType.IsLead()) {
                this.leadingPercent = calcNewPerc(this.leadingPercent, newPercent);
            } else {
                this.WSLeadPercent = calcNewPerc(this.WSLeadPercent, newPercent);
            }
            if (newType.IsTrail()) {
                this.trailingPercent = calcNewPerc(this.trailingPercent, newPercent);
            }
            this.matchType |= newType;
        }

        internal void updateTrailPercent(int newPercent)
        {
            this.WSTrailPercent = calcNewPerc(this.WSTrailPercent, newPercent);
        }
        /// <summary>
        /// With keepMin: old -1 and new 70 give 70; old 70 and new 40 give 40; old 40 and new 90
        /// stay at 40.
        /// </summary>
        private int calcNewPerc(int oldVal, int newVal)
        {
            return oldVal < 0 ? newVal : (this.keepMin == KeepPerc.min) ? Math.Min(newVal, oldVal) : Math.Max(newVal, oldVal);
        }
        public WordMatchType matchType { get; protected set; }
        public int linePercent { get; private set; }
        public int leadingPercent { get; private set; }
        public int trailingPercent { get; private set; }
        public int WSLeadPercent { get; private set; }
        public int WSTrailPercent { get; private set; }

        /// <summary>
        /// The offset moves left by the prefix length once leadingPercent is set, and further by
        /// the leading whitespace when WSLeadPercent is set as well. For example, offset 10, a
        /// prefix of length 1 and leading whitespace of length 2, with both set, give 7.
        /// </summary>
        public int offsetEx
        {
            get { return this.offset - (this.leadingPercent < 0 ? 0 : this.prefix.Length + (this.WSLeadPercent < 0 ? 0 : this.leadingWS.Length)); }
        }
    }
}
