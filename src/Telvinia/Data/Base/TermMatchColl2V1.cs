/*
 * Collects the matches of one term, grouped by match percent. Each distinct percent gets its own
 * TermMatchColl1V1, which stores the positions, and the groups are kept sorted by percent.
 * MatchMax and PrcMax track the best group as judged by BelnerenTermMatchColl1.I.
 */
using System.Collections.Generic;
using System.Linq;

using Telvinia.Component;

namespace Telvinia.Data.Base
{
    public class TermMatchColl2V1 : TermMatchColl2Base
    {
        #region privates
        /// <summary>
        /// A SortedDictionary, so Matchs and Prcs list the groups in ascending percent order.
        /// </summary>
        private readonly SortedDictionary<int, TermMatchColl1IF> PercToTMC1 = new SortedDictionary<int, TermMatchColl1IF>();

        #endregion
        #region ctor + ovr. + to_sting
        public TermMatchColl2V1(TrmIF tb)
            :base(tb)
        {
        }

        public override string ToString()
        {
            return ExString.exFmt("{0}: {1}", tb, ExString.exJoin(", ", PercToTMC1.Select(p => p.Value.ToString())));
        }
        #endregion

        #region public
        public override void Add(int ind, int len, int prc, WordMatchPosType wpit) {
            // Counts every position added, including repeats at a percent that already has a
            // group.
            MatchCnt++;
            hasMatchTraced = true;
            if (!this.PercToTMC1.ContainsKey(prc)) {
                TermMatchColl1IF x = new TermMatchColl1V1(prc);
                this.PercToTMC1.Add(prc, x);
                // The best group is checked only when a new percent group is created. Adding
                // positions to an existing group never changes MatchMax.
                if (MatchMax == null || BelnerenTermMatchColl1.I.Compare(this.MatchMax, x) < 0) {
                    MatchMax = x;
                    PrcMax = prc;
                }
            }
            PercToTMC1[prc].AddPos(ind, len, wpit);
        }

        public override IEnumerable<TermMatchColl1IF> Matchs { get { return this.PercToTMC1.Values; } }

        public override int PrcCnt { get { return this.PercToTMC1.Count; } }

        public override IEnumerable<int> Prcs { get { return this.PercToTMC1.Keys; } }
        #endregion
    }
}
