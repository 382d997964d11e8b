/*
 * Splits text into word entries, one line at a time, with lines separated by CRLF. Each regex
 * match is stripped in a fixed order: leading whitespace, non-word prefix, trailing whitespace,
 * then non-word suffix. What remains becomes a WordEntryEx that records its offset within the
 * line, its word number within the line, the line's start offset and a running index. A fragment
 * with nothing left is merged back into the previous entry's trailing whitespace.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Telvinia.Str
{
    public static class MultiwordStringOps
    {
        public static List<WordEntryEx> SplitWordsEx(string text)
        {
            // Null, empty and whitespace-only input all return an empty list.
            if (text == null || onlyWSRegex.IsMatch(text)) { return new List<WordEntryEx>(0); }

            List<WordEntryEx> WordEntryList = new List<WordEntryEx>();
            // ToList runs the word regex on each line only once.
            IEnumerable<MatchCollection> lines = lineMatchRegex.Split(text).Select(line => wordMatchRegex.Matches(line)).ToList();
            // Takes the break offsets from the whole text. Each line after the first starts 2
            // chars past its break, so "ab\r\ncd" gives starts [0, 4].
            List<int> lineBreaks = lineMatchRegex.Matches(text).Cast<Match>().Select(m => m.Index).ToList();
            List<int> lineStarts = new List<int>(lineBreaks.Count + 1) { 0 };
            while (lineStarts.Count < lineBreaks.Count + 1) lineStarts.Add(lineBreaks[lineStarts.Count - 1] + 2);

            int i = 0;
            int index = 0;
            int lineNum = 0;
            string word, leadingWS, trailingWS;
            string prefix = null, suffix = null;
            WordEntryEx currString= null;
            foreach(MatchCollection mc in lines)
            {
                foreach (Match m in mc)
                {
                    word = m.Value;
                    if (word.Equals("")) continue;
                    leadingWS = leadWSRegex.Match(word).Value;
                    word = word.Substring(leadingWS.Length);
                    prefix = prefixRegex.Match(word).Value;
                    word = word.Substring(prefix.Length);
                    trailingWS = trailWSRegex.Match(word).Value;
                    word = word.Substring(0, (word.Length - trailingWS.Length));
                    suffix = suffixRegex.Match(word).Value;
                    word = word.Substring(0, (word.Length - suffix.Length));
                    if(onlyWSRegex.IsMatch(word))
                    {
                        word = prefix+word + suffix;
                        prefix = suffix = "";
                    }

                    if (!onlyWSRegex.IsMatch(word))
                    {
                        // m.Index is relative to the line. For "  (word), next", "  (word" gives
                        // 0+1+2=3, and the next match "), next" has the prefix "), " (which takes
                        // in the space) and gives 7+3=10.
                        currString = new WordEntryEx(m.Index + prefix.Length + leadingWS.Length, word, leadingWS, trailingWS, prefix, suffix, lineNum, i, lineStarts[lineNum], index);
                        WordEntryList.Add(currString);
                        index++;
                        i++;
                    }
                    else
                    {
                        // Only runs when stripping leaves nothing but whitespace; it then extends
                        // the previous entry.
                        WordEntryList[index - 1].SetTrailWS(leadingWS + word + trailingWS);
                    }

                }
                lineNum++;
                // Word numbering restarts on each line, but index keeps counting across lines.
                i = 0;
            }
            return WordEntryList;
        }

        /// <summary>
        /// Lets these punctuation marks stay attached to the end of the same match.
        /// </summary>
        static readonly char[] wordSeparation = new char[] { '.', ':', ';', ',', '!', '?', '/' };
        #region Regular Expressions

        /// <summary>
        /// A lazy run of non-word chars, then a word up to a word boundary, then any separator
        /// chars. Other punctuation, such as ')', starts the next match instead.
        /// </summary>
        private static readonly string wordMatchPattern = @"([^\w]*?\w+?\b" + "[" + new string(wordSeparation).Replace("\\", "\\\\") + "]*)";
        
        private static readonly Regex prefixRegex = new Regex("^[^\\w]*", RegexOptions.Compiled);
        private static readonly Regex suffixRegex = new Regex("[^\\w]*$", RegexOptions.Compiled);
        private static readonly Regex wordMatchRegex = new Regex(wordMatchPattern, RegexOptions.Compiled);
        /// <summary>
        /// Splits only on CRLF; a lone LF stays inside a line and is matched as whitespace.
        /// </summary>
        private static readonly Regex lineMatchRegex = new Regex("\r\n", RegexOptions.Compiled);
        private static readonly Regex trailWSRegex = new Regex("[\\s]*$", RegexOptions.Compiled);
        private static readonly Regex leadWSRegex = new Regex("^[\\s]*", RegexOptions.Compiled);
        private static readonly Regex onlyWSRegex = new Regex("^[\\s]*$", RegexOptions.Compiled);
        private static readonly Regex hasWordRegex = new Regex("[\\w]", RegexOptions.Compiled);
        #endregion
    }
}
