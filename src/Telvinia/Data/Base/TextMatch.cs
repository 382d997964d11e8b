/*
 * Compares a search text with a document word. TextMatch stores the two texts and an equality
 * flag. TextMatchWDistance also computes a common-text percentage through CalcComm, which derived
 * classes implement, once during construction. getDist lets CalcComm measure the distance,
 * depending on TermOpts.trimDoc, against the word as written, the word without trailing dots, or
 * both. StringDistResult carries a distance and a length.
 */
using Telvinia.Component;

namespace Telvinia.Data.Base
{
    /// <summary>The result of comparing a search text with a word of the document</summary>
    public class TextMatch
    {
        /// <summary>
        /// The flag comes from excs.ExEqOrd unless a caller passes it directly through the other
        /// constructor.
        /// </summary>
        public TextMatch(string searchText, string docWord) : this(searchText, docWord, excs.ExEqOrd(searchText, docWord))
        {
        }

        public TextMatch(string searchText, string docWord, bool eq)
        {
            SearchText = searchText;
            DocWord = docWord;
            isEqual = eq;
        }

        public string SearchText { get; private set; }
        public string DocWord { get; private set; }
        public bool isEqual { get; private set; }
    }

    /// <summary>A text match that also calculates how much the two texts have in common</summary>
    public abstract class TextMatchWDistance : TextMatch
    {
        public abstract int CalcComm();
        public abstract StringDistResult CalcDist(string w1, string w2);

        protected StringDistResult getDist()
        {
            switch (TermOpts.trimDoc)
            {
                case TermMatchTrimDoc.both:
                    // TermOpts sets trimDoc to both, so this branch runs. For a word "Motor." the
                    // distance is taken to "Motor." and to "Motor", and the smaller one is kept.
                    return Min(CalcDist(DocWord, SearchText), CalcDist(DocWord.TrimEnd(TermOpts.trimDocChars), SearchText));
                case TermMatchTrimDoc.yes:
                    return CalcDist(DocWord.TrimEnd(TermOpts.trimDocChars), SearchText);
                case TermMatchTrimDoc.no:
                    return CalcDist(DocWord, SearchText);
                default:
                    throw null;
            }
        }

        public TextMatchWDistance(string searchTerm, string docWord) : base(searchTerm, docWord)
        {
            // CalcComm runs from the base constructor, before any constructor body of the derived
            // class.
            CommPrc = CalcComm();
        }

        public StringDistResult Min(StringDistResult d1, StringDistResult d2)
        {
            // Ties return d2, which getDist passes as the trimmed result.
            if (d1.dst >= d2.dst)
            {
                return d2;
            }
            return d1;
        }

        public int CommPrc { get; private set; }
    }

    public class StringDistResult
    {
        public StringDistResult(int d, int l)
        {
            dst = d;
            len = l;
        }

        public int dstPrc
        {
            get
            {
                return ExMath.GetPerc(len, dst);
            }
        }

        public int dst { get; private set; }
        public int len { get; private set; }
    }
}
