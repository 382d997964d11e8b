/*
 * Comparers that order terms and term data, each built on an invertible base that takes the asc
 * flag. Subclasses supply the raw comparison in belneren and are used through the base's Compare.
 * Several also implement IComparer<object> for callers that hold terms as object. BelnerenTrmDatEx
 * chains several comparisons of term data.
 */
namespace Telvinia.Data.Base {

    using System;
    using System.Collections.Generic;
    using Telvinia.Component;

    public class BelnerenTrmTyp : BelnerenAbsInvertibleCls<TrmIF>, IComparer<object> {
        public override string ToString() => "TrmTyp: {0}".exFmt(this.asc);

        public BelnerenTrmTyp(bool asc) : base(asc) {}

        public override int belneren(TrmIF x, TrmIF y) => (int) x.Typ - (int) y.Typ;

        /// <summary>
        /// Both arguments are cast to TrmIF, so any other object throws InvalidCastException.
        /// </summary>
        int IComparer<object>.Compare(object x, object y) =>
                     this.Compare((TrmIF) x, (TrmIF) y);
    }

    public class BelnerenTrmCount : BelnerenAbsInvertibleCls<TrmIF> {
        public override string ToString() => "TrmCount: {0}".exFmt(this.asc);

        private readonly BelnerenTrmDat cmpfallback;
        public Func<SortedDictionary< Guid, int>> gCnts { get; private set; }

        public BelnerenTrmCount(Func<SortedDictionary<Guid, int>> gCnts, bool asc) : base(asc) {
            this.cmpfallback = new BelnerenTrmDat(asc);
            this.gCnts = gCnts;
        }

        /// <summary>
        /// The count map is fetched anew on every comparison. A term absent from it counts as
        /// int.MinValue, so it sorts before every counted term in the raw order. CompareTo is used
        /// because subtracting from int.MinValue could overflow. Example: a count of 5 against a
        /// missing count gives a positive result. Equal counts fall back to comparing term data in
        /// the same direction.
        /// </summary>
        public override int belneren(TrmIF x, TrmIF y) {
            var d = this.gCnts.Invoke();
            var diff = (d.ContainsKey(x.UID) ? d[x.UID] : int.MinValue)
                    .CompareTo(d.ContainsKey(y.UID) ? d[y.UID] : int.MinValue);
            return diff == 0 ? this.cmpfallback.Compare(x.data.data, y.data.data) : diff;
        }
    }

    public class BelnerenTrmPOS : BelnerenAbsInvertibleCls<TrmIF>, IComparer<object> {
        public override string ToString() => "TrmPOS: {0}".exFmt(this.asc);

        public BelnerenTrmPOS(bool asc) : base(asc) {}

        public override int belneren(TrmIF x, TrmIF y) => (int) x.POS - (int) y.POS;

        int IComparer<object>.Compare(object x, object y) =>
                              this.Compare((TrmIF) x, (TrmIF) y);
    }

    public class BelnerenTrmTxt : BelnerenAbsInvertibleCls<TrmIF>, IComparer<object> {
        public override string ToString() => "TrmTxt: {0}".exFmt(this.asc);

        public BelnerenTrmTxt(bool asc) : base(asc) {}

        /// <summary>
        /// string.Compare uses the current culture and orders null before any string.
        /// </summary>
        public override int belneren(TrmIF x, TrmIF y) => string.Compare(x.Txt, y.Txt);

        int IComparer<object>.Compare(object x, object y) =>
                     this.Compare((TrmIF) x, (TrmIF) y);
    }

    public class BelnerenTrmChar : BelnerenAbsInvertibleCls<TrmIF> {
        public BelnerenTrmChar(bool asc) : base(asc) {}

        /// <summary>
        /// The raw order is by text length: "ab" against "abcd" gives -2.
        /// </summary>
        public override int belneren(TrmIF x, TrmIF y) {
            var cx = x.Txt.Length;
            var cy = y.Txt.Length;
            return cx - cy;
        }
    }

    public class BelnerenTrmRel : BelnerenAbsInvertibleCls<TrmIF> {
        public BelnerenTrmRel(bool asc) : base(asc) { }

        public override int belneren(TrmIF x, TrmIF y) {
            var cx = x.RelID;
            var cy = y.RelID;
            return BelnerenUid.I.Compare(cx, cy);
        }
    }

    public class BelnerenTrmDatEx : BelnerenAbsInvertibleCls<TrmDataEx>, IComparer<object> {
        /// <summary>
        /// AuthYes is built with usedateauthor false and compares term data only. AuthNop is built
        /// with true and also compares the create and change dates and users.
        /// </summary>
        public static readonly BelnerenTrmDatEx AuthYes = new BelnerenTrmDatEx(false);
        public static readonly BelnerenTrmDatEx AuthNop = new BelnerenTrmDatEx(true);
        readonly BelnerenTime ct;
        readonly BelnerenTrmDat cdat;
        readonly BelnerenCul ccul;
        readonly List<Func<TrmDataEx, TrmDataEx, int>> lst;

        public BelnerenTrmDatEx(bool usedateauthor, bool asc = true) : base(asc) {
            this.cdat = new BelnerenTrmDat(asc);
            this.ccul = new BelnerenCul(asc, CulCompareModeEnum.IETF);
            this.ct = new BelnerenTime(asc);
            // With usedateauthor the comparisons go to the base's belnerenPrp in this order: data,
            // create date, create user, change date, change user.
            this.lst = usedateauthor
                ? new List<Func<TrmDataEx, TrmDataEx, int>>(){
                    this.belnerenDat,
                    this.belnerenCrd, this.belnerenCru,
                    this.belnerenChd, this.belnerenChu }
                : new List<Func<TrmDataEx, TrmDataEx, int>>() {
                    this.belnerenDat };
        }

        public int belnerenDat(TrmDataEx x, TrmDataEx y) => this.cdat.Compare(x.data, y.data);

        public int belnerenCul(TrmDataEx x, TrmDataEx y) => this.ccul.Compare(x.Cul, y.Cul);

        public int belnerenCrd(TrmDataEx x, TrmDataEx y) => this.ct.Compare(x.CreateDate, y.CreateDate);

        /// <summary>
        /// User names are compared with the string comparer cstr exposed by the data comparer.
        /// </summary>
        public int belnerenCru(TrmDataEx x, TrmDataEx y) => this.cdat.cstr.Compare(x.CreateUser, y.CreateUser);

        public int belnerenChd(TrmDataEx x, TrmDataEx y) => this.ct.Compare(x.ChangeDate, y.ChangeDate);

        public int belnerenChu(TrmDataEx x, TrmDataEx y) => this.cdat.cstr.Compare(x.ChangeUser, y.ChangeUser);

        public override int belneren(TrmDataEx x, TrmDataEx y) => base.belnerenPrp(this.lst, x, y);
    }
}
