/*
 * Finds XML markup spans in text, namely elements from < to > and entity references from & to ;,
 * so that StrDetectAbs can mark them as tag sections. A stack records whether the scan is outside
 * markup, inside an element, inside a quoted attribute value or inside an entity.
 */
using Telvinia.Component;
using System.Collections.Generic;

namespace Telvinia.Data.Base {
    /// <summary>For WinCC flexible and runtime. Explore strings (int the param) and break up the returned letter strings into sections (in TxtPairLetterRun).</summary>
    class StrDetectXML : StrDetectAbs {
        public static readonly StrDetectXML I = new StrDetectXML();

        protected override List<(int pos, int len)> detectSecsTag(string s) {
            if (s == null) return new List<(int pos, int len)>();
            List<(int pos, int len)> ret = new List<(int pos, int len)>();
            int curstart = -1, curlen = 0;
            Stack<XMLTraces> comp = new Stack<XMLTraces>();
            comp.Push(XMLTraces.none);
            for (int i = 0; i < s.Length; i++) {
                if (curlen == 0) {
                    // A '<' records the start; quotes met later inside the element are pushed, so
                    // a '>' inside an attribute value does not end it.
                    if (s[i] == '<') { comp.Push(XMLTraces.anglebracefound); curstart = i; }
                    if (s[i] == '&') { if (comp.Peek() == XMLTraces.none) curstart = i;  comp.Push(XMLTraces.andfound);}
                } else {
                    if (comp.Peek() == XMLTraces.dblquotfound && s[i] == '"') comp.Pop();
                    else if (comp.Peek() == XMLTraces.singlequotfound && s[i] == '\'') comp.Pop();
                    else {
                        if (comp.Peek() == XMLTraces.anglebracefound && s[i] == '"') comp.Push(XMLTraces.dblquotfound);
                        if (comp.Peek() == XMLTraces.anglebracefound && s[i] == '\'') comp.Push(XMLTraces.singlequotfound);
                        // The span runs from curstart through this '>'; curlen counts the
                        // characters after the start, hence the +1.
                        if (comp.Peek() == XMLTraces.anglebracefound && s[i] == '>') { ret.Add((curstart, curlen + 1)); comp.Pop(); }
                        // An entity such as "a &amp; b" is recorded as (2, 5). The Pop in the
                        // condition removes the entity marker only when ';' arrives.
                        if (comp.Peek() == XMLTraces.andfound && s[i] == ';' && comp.Pop() == XMLTraces.andfound) ret.Add((curstart, curlen + 1));
                    }
                }
                // curlen grows with each character of an open span and returns to 0 whenever the
                // stack is back at its base, so the next '<' or '&' starts a fresh span; a span
                // still open at the end of the string is not added.
                curlen++;
                if (comp.Peek() == XMLTraces.none) curlen = 0;
            }
            return ret;
        }
    }
}
