/*
 * Reversible string transforms for single cells, where Vice applies a transform and Vers applies
 * its counterpart. A replacement hook swaps one substring for another. A pipe chains hooks, and
 * its Vers runs the members backwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Telvinia.Str;

namespace Telvinia.Data.Base {
    public abstract class CellHook : CvStrIF {
        public abstract string Vers(string d);
        public abstract string Vice(string d);
    }

    public class CellHookRepStr : CellHook {
        public string s1 { get; protected set; }
        public string s2 { get; protected set; }
        public CellHookRepStr(string s1, string s2) {
            this.s1 = s1;
            this.s2 = s2;
        }
        /// <summary>
        /// Vers turns every s2 into s1, including any s2 the text already held before Vice;
        /// string.Replace throws when the searched string is null or empty.
        /// </summary>
        public override string Vice(string d) => d.Replace(s1, s2);
        public override string Vers(string d) => d.Replace(s2, s1);
    }

    public class CellHookPipe : CellHook {
        public List<CellHook> vices { get; protected set; }
        public List<CellHook> verss { get; protected set; }
        public CellHookPipe(params CellHook[] hooks) {
            vices = hooks.ToList();
            verss = new List<CellHook>(vices);
            // With hooks A and B, Vice gives B.Vice(A.Vice(d)) and Vers gives A.Vers(B.Vers(d)),
            // so the steps are undone last-first.
            verss.Reverse();
        }

        public override string Vice(string d) {
            string ret = d;
            vices.ForEach(p => { ret = p.Vice(ret); });
            return ret;
        }

        public override string Vers(string d) {
            string ret = d;
            verss.ForEach(p => { ret = p.Vers(ret); });
            return ret;
        }
    }

}
