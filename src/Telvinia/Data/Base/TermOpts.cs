namespace Telvinia.Data.Base
{
    /// <summary>Options of the term matching</summary>
    public static class TermOpts
    {
        /// <summary>the longest run of words a term can match</summary>
        public static readonly int DocSecLen = 6;

        /// <summary>a document word is also compared without a trailing dot (getForTerm keeps it)</summary>
        public static readonly TermMatchTrimDoc trimDoc = TermMatchTrimDoc.both;
        public static readonly char[] trimDocChars = new char[] { '.' };

        /// <summary>thresholds (source, target) in percent of common text</summary>
        public static readonly ThreshholdPair ForFilter = new ThreshholdPair(100, 100);
        public static readonly ThreshholdPair ForViewer = new ThreshholdPair(70, 70);
        public static readonly ThreshholdPair ForMarks = new ThreshholdPair(80, 80);
    }
}
