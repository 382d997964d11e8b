/*
 * Base for term matchers. It holds the term collection, the priority selection and the
 * source/target threshold pair passed at construction, and leaves finding all matches for a
 * document split pair, and the matches of one relation, to subclasses. A set of static counters,
 * cleared by Reset, tallies rows, relations, terms and words together with their hits.
 */
using Telvinia.Component;
using Telvinia.Str;

namespace Telvinia.Data.Base
{
    public abstract class TermMatcherAbs : TermMatcherIF
    {
        public TCIF tc { get; private set; }
        public ThreshholdPair thp { get; private set; }
        public PrioritySelectionIF pri { get; private set; }
        public TermMatcherAbs(TCIF tc, PrioritySelectionIF pri, ThreshholdPair thp) : base()
        {
            this.tc = tc;
            this.pri = pri;
            this.thp = thp;
        }

        #region virtual methods
        public abstract RelMatchCollIF getAllMatches(DocSplitPair dsp);
        protected abstract RelmatchesIF GetRelMatches(RelIF rel, DocSplit ds, int th);
        #endregion virtual methods
        #region static methods
        /// <summary>
        /// These counters are static and shared by every matcher instance; Reset sets all of them,
        /// DUMMY included, to zero in one chained assignment.
        /// </summary>
        public static int counterRow;
        public static int counterRel;
        public static int counterRelHit;
        public static int counterTrm;
        public static int counterTrmHit;
        public static int counterWrd;
        public static int counterWrdHit;
        public static int DUMMY;

        public static void Reset()
        {
            int a = 0;
            counterWrdHit = counterWrd = counterTrmHit = counterTrm = counterRelHit = counterRel = counterRow = DUMMY = a;
        }
        #endregion

    }
}
