/*
 * Makes word filler: the constructor splits the sample into words once and sets MaxIndex to the
 * word count, so the cyclic index steps through words. Each call then joins words with spaces
 * until the length reaches the target, less the carried surplus.
 */
using System.Linq;
using System.Text;

namespace Telvinia.Str
{
    public class DummytranslateModelWord : DummytranslateModelBase
    {
        protected string[] words;

        public override string CreateText(string source)
        {
            return CreateTextWord(source);
        }
        protected string CreateTextWord(string source)
        {
            StringBuilder dest = new StringBuilder();
            float much = (float)source.Length * (float)RunLength / 100;

            dest.Append(NextWord);
            // The length counts the separating spaces. With a target of 10, "lorem" (5) and then "
            // ipsum" (11) stop the loop, and the overshoot of 1 lowers the next call's target.
            while (dest.Length < much - globalmuch)
            {
                dest.Append(" " + NextWord);
            }
            globalmuch += dest.Length - much;
            return dest.ToString();
        }

        public DummytranslateModelWord(string sample, int runlen, bool useWordBounds, bool replaceExist): base(sample,runlen,useWordBounds,replaceExist)
        {
            splitText();
        }
        /// <summary>
        /// Reads the current word, then advances; the index setter wraps it after the last word.
        /// </summary>
        private string NextWord { get { string word = words[CyclicSampleIndex]; CyclicSampleIndex++; return word; } }
        private void splitText()
        {
            var l= StringOpsSplit.SplitWordsForSpellcheck(SampleText, 0);
            // Overwrites the character count the base constructor set, before any NextWord read
            // happens.
            MaxIndex = l.Count;
            words = l.Select(p => p.word).ToArray();
        }
    }
}
