/*
 * Applies a set of substring replacements to every cell of a row, with a reverse set for Vers
 * built by swapping each pair.
 */
using Telvinia.Component;

using System;
using System.Linq;

namespace Telvinia.Data.Base {
    public class VVReps {
        public System.Collections.Generic.Dictionary<string, string> vices { get; protected set; }
        public System.Collections.Generic.Dictionary<string, string> verss { get; protected set; }

        public VVReps(System.Collections.Generic.Dictionary<string, string> pairs) {
            vices = new System.Collections.Generic.Dictionary<string, string>(pairs);
            verss = new System.Collections.Generic.Dictionary<string, string>();
            // Each value maps back to its key, added in reverse of pairs' enumeration order; two
            // keys sharing a value make Add throw.
            pairs.Reverse().ToList().ForEach(p => verss.Add(p.Value, p.Key));
        }
    }

    public class LineTreatRepStr : LineHook {
        private readonly VVReps vvr;
        public LineTreatRepStr(VVReps vvr) {
            this.vvr = vvr;
        }
        private System.Collections.Generic.List<string> replaceAll(System.Collections.Generic.Dictionary<string,string> pairs, System.Collections.Generic.List<string> row) {
            var res = new System.Collections.Generic.List<string>(row);
            for (int i = 0; i < row.Count; i++) {
                // Pairs run one after another on the same cell, so a later pair also sees text an
                // earlier one produced; with vices {a:b}, "ab" becomes "bb" and Vers then gives
                // "aa".
                foreach (var p in pairs) {
                    res[i] = res[i].Replace(p.Key, p.Value);
                }
            }
            return res;
        }
        public override System.Collections.Generic.List<string> Vice(System.Collections.Generic.List<string> ss) => replaceAll(vvr.vices, ss);
        public override System.Collections.Generic.List<string> Vers(System.Collections.Generic.List<string> ss) => replaceAll(vvr.verss, ss);
    }
}
