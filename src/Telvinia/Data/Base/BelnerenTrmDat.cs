using System;
using System.Collections;
using System.Collections.Generic;
using Telvinia.Component;

namespace Telvinia.Data.Base
{
    public class BelnerenTrmDat : BelnerenAbsInvertibleCls<TrmData>, IComparer<object>
    {
        public static readonly BelnerenTrmDat I = new BelnerenTrmDat(true);
        public BelnerenStr cstr { get; protected set; }
        private readonly BelnerenToStrStc<PartOfSpeech> cpos;
        private readonly BelnerenToStrStc<TermType> cttp;

        /// <summary>
        /// The order of this list is the priority order passed to belnerenPrp, so reordering it changes
        /// which field is consulted first.
        /// </summary>
        private readonly List<Func<TrmData, TrmData, int>> lst;
        public BelnerenTrmDat(bool asc = true) : base(asc)
        {
            // asc is read back from the base after base(asc) has run, so the string,
            // part-of-speech and term-type comparers all share this instance's direction.
            this.cstr = new BelnerenStr(asc: this.asc);
            this.cpos = new BelnerenToStrStc<PartOfSpeech>(asc: this.asc);
            this.cttp = new BelnerenToStrStc<TermType>(asc: this.asc);
            this.lst = new List<Func<TrmData, TrmData, int>>
            {
                belnerenTxt, belnerenTTp, belnerenPOS, belnerenCat, belnerenDsc
            };

        }
        public int belnerenTxt(TrmData x, TrmData y)
        {
            return this.cstr.Compare(x.Txt, y.Txt);
        }
        public int belnerenCat(TrmData x, TrmData y)
        {

            return this.cstr.Compare(x.Cat, y.Cat);
        }
        public int belnerenDsc(TrmData x, TrmData y)
        {
            return this.cstr.Compare(x.Dsc, y.Dsc);
        }
        public int belnerenPOS(TrmData x, TrmData y)
        {
            return this.cpos.Compare(x.POS, y.POS);
        }
        public int belnerenTTp(TrmData x, TrmData y)
        {
            return this.cttp.Compare(x.Typ, y.Typ);
        }
        public override int belneren(TrmData x, TrmData y)
        {
            return this.belnerenPrp(lst, x, y);
        }
        int IComparer<object>.Compare(object x, object y)
        {
            return ((IComparer<TrmData>)this).Compare((TrmData)x, (TrmData)y);
        }
    }
}
