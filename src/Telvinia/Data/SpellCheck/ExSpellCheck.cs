/*
 * Extension methods run a SpellCheckIF over text and collect the words it rejects. Each line or
 * word list is split with StringOpsSplit.SplitWordsForSpellcheck, and every resulting WordEntry is
 * passed to Check. The rejected words go into a SpellCollLine. The document variants add one
 * SpellCollLine per input line, in input order, including an empty one for a line with no rejected
 * words.
 */
using System.Collections.Generic;
using Telvinia.Data.Base;
using Telvinia.Str;

namespace Telvinia.Data.SpellCheck
{
    public static class ExSpellCheck
    {
        /// <summary>
        /// The loop body repeats CheckLine(string) inline, and each split call gets 0 as its second
        /// argument.
        /// </summary>
        public static SpellCollDoc CheckDoc(this SpellCheckIF sp, IEnumerable<string> lines)
        {
            SpellCollDoc spellCollDoc = new SpellCollDoc();
            foreach (string line in lines)
            {
                SpellCollLine spellCollLine = new SpellCollLine();
                foreach (WordEntry word in StringOpsSplit.SplitWordsForSpellcheck(line, 0))
                {
                    if (!sp.Check(word.word))
                    {
                        spellCollLine.Add(word);
                    }
                }

                spellCollDoc.Add(spellCollLine);
            }

            return spellCollDoc;
        }

        /// <summary>
        /// Delegates each inner list to CheckLine, so the document holds one line result per inner
        /// list.
        /// </summary>
        public static SpellCollDoc CheckDoc(this SpellCheckIF sp, List<List<(int, string)>> wordss)
        {
            SpellCollDoc spellCollDoc = new SpellCollDoc();
            foreach (List<(int, string)> words in wordss)
            {
                spellCollDoc.Add(CheckLine(sp, words));
            }

            return spellCollDoc;
        }

        public static SpellCollLine CheckLine(this SpellCheckIF sp, string text)
        {
            SpellCollLine spellCollLine = new SpellCollLine();
            foreach (WordEntry word in StringOpsSplit.SplitWordsForSpellcheck(text, 0))
            {
                if (!sp.Check(word.word))
                {
                    spellCollLine.Add(word);
                }
            }

            return spellCollLine;
        }

        public static SpellCollLine CheckLine(this SpellCheckIF sp, List<(int, string)> words)
        {
            List<WordEntry> list = new List<WordEntry>();
            // Each tuple's integer is passed to the splitter as its second argument, where the
            // string overloads pass 0. All pieces are gathered before any of them is checked.
            foreach (var (count, word) in words)
            {
                list.AddRange(StringOpsSplit.SplitWordsForSpellcheck(word, count));
            }

            SpellCollLine spellCollLine = new SpellCollLine();
            foreach (WordEntry item in list)
            {
                if (!sp.Check(item.word))
                {
                    spellCollLine.Add(item);
                }
            }

            return spellCollLine;
        }
    }
}
