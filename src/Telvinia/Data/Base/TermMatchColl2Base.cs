/*
 * Base for the collection of matches found for one term. It keeps the term, the match count, the
 * best single match and the highest percentage. Subclasses supply the match list, the percentages
 * and how Add records a match. Instances order by PrcMax, so an ascending sort puts the collection
 * with the lowest best percentage first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Telvinia.Component;
using Telvinia.Str;

namespace Telvinia.Data.Base
{
    public abstract class TermMatchColl2Base : TermMatchColl2IF, IComparable<TermMatchColl2IF>
    {
        public TrmIF tb { get; protected set; }
        public int MatchCnt { get; protected set; }
        /// <summary>
        /// Derived from MatchCnt, so it becomes true only after a subclass has raised the count
        /// above zero.
        /// </summary>
        public bool hasMatchCalced { get { return this.MatchCnt > 0; } }
        public bool hasMatchTraced { get; protected set; }

        public TermMatchColl2Base(TrmIF tb) : base()
        {
            this.tb = tb;
        }

        #region virtual methods
        public abstract IEnumerable<TermMatchColl1IF> Matchs { get; }
        public TermMatchColl1IF MatchMax { get; protected set; }

        public abstract IEnumerable<int> Prcs { get; }

        public abstract int PrcCnt { get; }

        public int PrcMax { get; protected set; }
        public abstract void Add(int ind, int len, int prc, WordMatchPosType wpit);
        #endregion virtual methods
        #region IComparable<TermMatchColl2IF> Members

        public int CompareTo(TermMatchColl2IF other)
        {
            // Subtracts the two maxima: a positive result means this collection has the higher
            // best percentage.
            return this.PrcMax - other.PrcMax;
        }
        #endregion
    }
}
