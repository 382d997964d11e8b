/*
 * A checkbox group over the single flags of a struct T that converts between the ticked boxes and
 * one combined value. Subclasses supply SingleFlags plus two delegates: aggr merges a flag into a
 * running value and sepa decides whether a value holds a flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Telvinia.UIForms.TE {
    public abstract class ucCheckFlagsEnumFlagSet<T> : ucChkGrp<T> where T : struct {
        public ucCheckFlagsEnumFlagSet(Func<T, string> gDisp, Func<T, T, T> aggr, Func<T, T, bool> sepa) : base(gDisp, true) {
            this.aggr = aggr;
            this.sepa = sepa;
            // SingleFlags is abstract and read in this base constructor, so a subclass getter runs
            // before its own constructor body and must not rely on fields set there.
            this.Items = SingleFlags;
        }
        readonly Func<T, T, T> aggr;
        readonly Func<T, T, bool> sepa;

        [Browsable(false)]
        public T Val {
            get {
                // Folds every ticked flag into default(T) with aggr; with no ticks the result is
                // default(T). With aggr as bitwise or, ticks on 1 and 4 give 5.
                var r = default(T);
                foreach(var kvl in Flags) {
                    if (kvl.Value) {
                        r = aggr(r, kvl.Key);
                    }
                }
                return r;
            }
            set {
                // Rebuilds the whole tick map from SingleFlags, so parts of value not in
                // SingleFlags are dropped, and a duplicate in SingleFlags makes Add throw.
                var r = new SortedDictionary<T, bool>();
                foreach(var kv in SingleFlags) {
                    r.Add(kv, sepa(value, kv));
                }
                Flags = r;
            }
        }
        public abstract List<T> SingleFlags { get; }
    }
}
