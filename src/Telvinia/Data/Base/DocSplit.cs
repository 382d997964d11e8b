using System.Collections.Generic;
using System.Linq;
using System.Text;
using Telvinia.Component;
using Telvinia.Resources;

namespace Telvinia.Data.Base
{
    /// <summary>Splits a translation segment into words while assigning metadata to each word</summary>
    public class DocSplit
    {
        /// <summary>the single words of the source segment splitted into one-word,two-word...lists of words</summary>
        private readonly List<DocSplitSecCombo>[] SecLenToSplitCombo;
        public override string ToString()
        {
            return tc.ToString();
        }

        /// <summary>the segment this DocSplit represents</summary>
        public TxtCul tc { get; private set; }

        /// <summary>the words of the segment</summary>
        public SplitDocWords SplitStr { get; private set; }
        public DocSplit(TxtCul tc)
        {
            SecLenToSplitCombo = new List<DocSplitSecCombo>[TermOpts.DocSecLen];
            for (int i = 0; i < TermOpts.DocSecLen; i++)
            {
                SecLenToSplitCombo[i] = new List<DocSplitSecCombo>();
            }

            this.tc = tc;
            SplitStr = tc.SplitWordsEx();
            SplitComboTCs = getSecCombos();
        }
        public List<DocSplitSecCombo> SplitComboTCs { get; private set; }

        /// <summary>it is [len-1] so we get the real count of words instead of the zero starting index</summary>
        public List<DocSplitSecCombo> this[int len]
        {
            get
            {
                if (len <= SecLenToSplitCombo.Length)
                {
                    return SecLenToSplitCombo[len - 1];
                }
                else
                {
                    return new List<DocSplitSecCombo>();
                }

            }
        }


        // Creates all combinations of continuous words for all lengths
        private List<DocSplitSecCombo> getSecCombos()
        {
            List<DocSplitSecCombo> ssc = new List<DocSplitSecCombo>();
            foreach (var kvp in ExMath.getSectionIndicesLen(SplitStr.Count, TermOpts.DocSecLen))
            {
                ssc.Add(getSecCombo(kvp));
            }

            foreach (var item in ssc)
            {
                SecLenToSplitCombo[item.Length - 1].Add(item);
            }


            return ssc;
        }

        private DocSplitSecCombo getSecCombo(KeyValuePair<int, int> kvp)
        {
            int l = kvp.Value;
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < l; i++)
            {
                sb.Append(SplitStr[kvp.Key + i].getForTerm(i == 0, l == i + 1));
            }

            return new DocSplitSecCombo(new TxtCul(sb.ToString(), tc.cul), kvp.Key, kvp.Value);
        }
     }
}
