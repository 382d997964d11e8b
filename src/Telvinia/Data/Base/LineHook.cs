/*
 * Reversible transforms on a row of strings, plus a hook that chains several of them. Vice runs
 * the hooks in the given order, and Vers runs each hook's Vers in reverse order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Telvinia.Component;

namespace Telvinia.Data.Base {
    public abstract class LineHook {
        protected LineHook() { }
        public abstract List<string> Vice(List<string> ss);
        public abstract List<string> Vers(List<string> ss);
    }

    public class LineHookAcc : LineHook {
        List<LineHook> vices, verss;
        public LineHookAcc(params LineHook[] viceOrderLT) {
            vices = viceOrderLT.ToList();
            verss = viceOrderLT.Reverse().ToList();
        }

        private List<String> applyAll(List<LineHook> treats, List<string> row, bool vice) {
            // Each call starts from a copy, so this method does not alter the caller's list; with
            // no hooks, the copy is returned as is.
            List<String> ret = new List<string>(row);
            foreach(var hook in treats) {
                ret = vice ? hook.Vice(ret) : hook.Vers(ret);
            }
            return ret;
        }

        public override List<string> Vice(List<string> ss) => applyAll(vices, ss, true);
        public override List<string> Vers(List<string> ss) => applyAll(verss, ss, false);
    }
}
