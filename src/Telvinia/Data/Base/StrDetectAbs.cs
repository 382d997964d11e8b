/*
 * Splits a string into consecutive typed sections. A subclass supplies the tag spans through
 * detectSecsTag, and getAllTags marks the characters inside those spans as tag and classifies
 * every other character on its own, merging adjacent characters of equal type into one section.
 * Detect then filters the sections into tag, non-tag and per-category lists and returns the total
 * length of the letter sections. Detect2 makes the same call and discards the category lists.
 */
using Telvinia.Component;
using System.Collections.Generic;
using System.Linq;

namespace Telvinia.Data.Base {
    /// <summary>Explore strings (int the param) and break up the returned letter strings into sections (in TxtPairLetterRun).</summary>
    abstract class StrDetectAbs : StrDetectIF {

        public int Detect2(string s/*??*/, out List<TxtSec02> secsAll, out List<TxtSec02> secsNonTag, out List<TxtSec02> SecsTag)
        => Detect(s, out secsAll, out secsNonTag, out SecsTag, out _, out _, out _, out _);

        public int Detect(
            string s/*??*/,
            out List<TxtSec02> secsAll, //containig all 4 categories: secs_letter, secs_digits, secs whitespace, secs_special
            out List<TxtSec02> secsNonTag,
            out List<TxtSec02> secsTag,
            out List<TxtSec02> secsLets,
            out List<TxtSec02> secsNum,
            out List<TxtSec02> secsWSp,
            out List<TxtSec02> secsSpc) {

            // getAllTags walks these spans in list order with one enumerator, so they must be
            // sorted by position and must not overlap; otherwise spans after a skipped one are
            // missed.
            List<(int pos, int len)> tags = detectSecsTag(s);
            secsAll = getAllTags(s, tags);

            secsTag = secsAll.Where(p => p.Typ == TxtSecType.tag).ToList();
            secsNonTag = secsAll.Where(p => p.Typ.ExCovered(TxtSecType.letter | TxtSecType.number | TxtSecType.whitespace | TxtSecType.special)).ToList();
            secsLets = secsNonTag.Where(p => p.Typ == TxtSecType.letter).ToList(); // seguenze di lettere
            secsNum = secsNonTag.Where(p => p.Typ == TxtSecType.number).ToList();
            secsSpc = secsNonTag.Where(p => p.Typ == TxtSecType.special).ToList();
            secsWSp = secsNonTag.Where(p => p.Typ == TxtSecType.whitespace).ToList();

            // Returns the number of characters in letter sections, e.g. letter sections of lengths
            // 2 and 3 give 5.
            return secsLets.Sum(p => p.Len);
        }
        protected abstract List<(int pos, int len)> detectSecsTag(string s);

        //detect all of the tags plus the rest of the chars, set tags to TxsSecType.tags, letters to TxsSecType.letter etc...
        protected List<TxtSec02> getAllTags(string s, List<(int pos, int len)> tags) {
            List<TxtSec02> ret = new List<TxtSec02>();
            List<string> tgts = tags.Select(p => s.exSubString(p)).ToList();
            if (s.exIsNotNullOrEmpty()) {
                var rx = tags.GetEnumerator();
                bool rr = rx.MoveNext();
                var p = rx.Current;

                int currenttaglen = 0;
                // The first character's type is fixed before the loop, which starts at index 1; a
                // tag span starting at position 0 makes that first character a tag.
                TxtSecType curtyp = rr && p.pos == 0 ? TxtSecType.tag : s[0].exToTxtSecType(), newtyp = curtyp;
                int curtagnumber = 0;
                for (int j = 1; j < s.Length; j++) {
                    // Once j reaches the end of the current span, move to the next span; when none
                    // remain, rr becomes false and every later character is classified
                    // individually.
                    if (rr && p.pos + p.len <= j) { if (rx.MoveNext()) p = rx.Current; else rr = false; }
                    newtyp = rr && p.pos <= j ? TxtSecType.tag : s[j].exToTxtSecType();
                    if (curtyp != newtyp) {
                        // A type change closes the current run. Its start is currenttaglen and its
                        // length is j minus that start, e.g. a run starting at 0 that changes type
                        // at j=2 becomes a section at 0 with length 2, and the next run starts at
                        // 2.
                        ret.Add(new TxtSec02(curtyp, curtagnumber, currenttaglen, j - currenttaglen, s));
                        curtagnumber++;
                        currenttaglen = j;
                        curtyp = newtyp;
                    }
                }
                // The last run always ends at s.Length and is added only here, after the loop;
                // when the check above fails, the returned list stays empty.
                ret.Add(new TxtSec02(newtyp, curtagnumber++, currenttaglen, s.Length - currenttaglen, s));
            }
            return ret;
        }
    }
}
