using System.Linq;

namespace Telvinia.Data.Base
{
    /// <summary>
    /// A text together with its culture; lo is the text lower-cased in that culture.
    /// </summary>
    public class TxtCul
    {
        public TxtCul(string txt, Cul cul)
        {
            this.txt = txt;
            this.cul = cul;
            lo = txt.ToLower(cul);
        }

        public string txt { get; private set; }
        public Cul cul { get; private set; }
        public string lo { get; private set; }

        /// <summary>true if the text has capitals and no small letters, as abbreviations do</summary>
        public bool isUpOnly { get { return txt.Any(char.IsUpper) && !txt.Any(char.IsLower); } }

        private TrmFlags flags_;
        public TrmFlags flags { get { return flags_ ?? (flags_ = new TrmFlags(this)); } }

        public SplitDocWords SplitWordsEx() { return SplitterForTerm.SplitWordsEx(this); }

        public override string ToString() { return txt + "@" + cul; }
    }
}
