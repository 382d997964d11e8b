using System.Collections.Generic;

namespace Telvinia.Data.Base
{
    /// <summary>
    /// The term marks of one segment: every matched word gets a MarksWord holding the match
    /// percentages. Positions of letter matches (CJK) mark the words holding those letters.
    /// </summary>
    public class MarksDoc
    {
        public MarksDoc(SplitDocWords words, KeepPerc keep, WordMatchPosType wpit)
        {
            Words = words;
            Keep = keep;
            this.wpit = wpit;
        }

        public SplitDocWords Words { get; private set; }
        public KeepPerc Keep { get; private set; }
        public WordMatchPosType wpit { get; private set; }

        /// <summary>the marked words by their index in Words</summary>
        public SortedDictionary<int, MarksWord> Marks { get; } = new SortedDictionary<int, MarksWord>();

        /// <summary>marks the best match of a term with the given percentage</summary>
        public void Update(TermMatchColl2IF tm, int prc)
        {
            if (tm.MatchMax == null) return;
            foreach (var pos in tm.MatchMax.Poss) mark(pos, prc);
        }

        /// <summary>marks all positions of a match with its own percentage</summary>
        public void Update(TermMatchColl1IF tm)
        {
            foreach (var pos in tm.Poss) mark(pos, tm.DistPerc);
        }

        private void mark(WordMatchPos pos, int prc)
        {
            int frst = pos.FrstIndex, last = pos.LastIndex;
            if (pos.wpit == WordMatchPosType.letter) { frst = wordAtLetter(frst); last = wordAtLetter(last); }
            int cnt = last - frst + 1;
            for (int i = frst; i <= last && i < Words.Count; i++)
            {
                WordMatchType t = ExWordMatchType.getType(i, frst, cnt);
                if (Marks.TryGetValue(i, out MarksWord mw)) mw.updatePercentAndType(prc, t);
                else Marks.Add(i, mw = new MarksWord(Words[i], prc, t, Keep));
                if (!t.IsTrail()) mw.updateTrailPercent(prc);
            }
        }

        /// <summary>the index of the word at a letter position counted without line breaks</summary>
        private int wordAtLetter(int letter)
        {
            int i = 0;
            while (i + 1 < Words.Count && Words[i + 1].LineOffset - 2 * Words[i + 1].LineNumber + Words[i + 1].offset <= letter) i++;
            return i;
        }
    }
}
