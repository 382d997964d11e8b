/*
 * Sorts terms by text in the direction chosen at construction. A descending sort swaps the
 * arguments instead of negating the result. Terms with equal text are ordered by creation date,
 * and a term compared with itself gives zero. EquForEdit is a separate static test of whether two
 * terms agree in every editable field.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Telvinia.Component;

namespace Telvinia.Data.Base
{
    public class TermComparer : IComparer<TrmIF>, IComparer<object>
    {

        public TermComparer(TermCompEnum m)
        {
            this.CompareMethod = m;
        }
        /// <summary>
        /// With no argument, the sort order is ascending text.
        /// </summary>
        public TermComparer() : this(TermCompEnum.TextAscending) { }

        public TermCompEnum CompareMethod { get; private set; }

        public int Compare(TrmIF x, TrmIF y)
        {
            switch (this.CompareMethod)
            {
                case TermCompEnum.TextAscending:
                    return this.CompareByText(x, y);
                case TermCompEnum.TextDescending:
                    return this.CompareByText(y, x);
                // Any value other than the two known directions falls back to ascending.
                default:
                    return this.CompareByText(x, y);
            }
        }
        /// <summary>
        /// Culture, text, type, category, part of speech and description must all match; change and
        /// creation stamps and priority are not compared.
        /// </summary>
        public static bool EquForEdit(TrmIF x, TrmIF y)
        {
            return
                x.Cul == y.Cul &&
                x.Txt == y.Txt &&
                x.Typ == y.Typ &&
                x.Cat == y.Cat &&
                x.POS == y.POS &&
                x.Dsc == y.Dsc;
        }
        public int CompareByText(TrmIF x, TrmIF y)
        {
            if (x.Txt.Equals(y.Txt))
            {
                if (ReferenceEquals(x, y))
                {
                    return 0;
                }
                else
                {
                    // For two distinct terms that both read "Pumpe", the one with the earlier
                    // CreateDate sorts first.
                    return x.CreateDate.CompareTo(y.CreateDate);
                }
            }
            else
            {
                int belneren = string.Compare(x.Txt, y.Txt);
                if (belneren != 0)
                {
                    return belneren;
                }
                else
                {
                    // A culture comparison can report distinct strings as equal, for example when
                    // they differ only in ignorable characters; the ordinal comparison then gives
                    // them a fixed order.
                    return string.CompareOrdinal(x.Txt, y.Txt);
                }
            }
        }
        int IComparer<object>.Compare(object x, object y)
        {
            return ((IComparer<TrmIF>)this).Compare((TrmIF)x, (TrmIF)y);
        }
    }
}
