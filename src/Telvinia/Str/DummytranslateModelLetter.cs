/*
 * Makes letter filler by copying sample characters cyclically until the output is about RunLength
 * percent of the source length, then stores the over- or undershoot in globalmuch.
 */
using System.Linq;
using System.Text;

namespace Telvinia.Str
{
    public class DummytranslateModelLetter : DummytranslateModelBase
    {
        public DummytranslateModelLetter(string sample, int runlen, bool useWordBounds, bool replaceExist): base(sample,runlen,useWordBounds,replaceExist)
        {
        }
        public override string CreateText(string source)
        {
            return CreateTextChar(source);
        }

        protected string CreateTextChar(string source)
        {
            StringBuilder dest = new StringBuilder();
            // Sets the target length; for example, a 20-char source with RunLength 150 gives 30.
            float much = (float)source.Length * (float)RunLength / 100;

            // Takes the first character without checking it, even if it is not a letter, so the
            // output is never empty.
            dest.Append(SampleText[CyclicSampleIndex++]);
            for (int literalCount = 1; literalCount < (int)(much - globalmuch); ++literalCount)
            {
                while (!char.IsLetter(SampleText[CyclicSampleIndex])) CyclicSampleIndex++;
                dest.Append(SampleText[CyclicSampleIndex++]);
            }
            // For example, a target of 2.5 with 2 chars written adds -0.5, which raises the next
            // call's target by half a char.
            globalmuch += dest.Length - much;
            return dest.ToString();
        }

    }
}
