using System.Linq;

using Telvinia.Component;

namespace Telvinia.Data.Base
{
    /// <summary>
    /// This class stands for all information a row have about a CulPair.
    /// Presently it resolves CT and "strips of" TELVINIA-tags.
    /// so you need a tag support method for every CulPair structure
    /// </summary>

    // a dto extracted from datarow for CulPair c
    //  (only for two csudefined culs) _tp = raw text
    public class FullRowTxts
    {
        public FullRowTxts(TEContentType ct, CulPair cp, TxtPair raw, TxtPair ff, TxtPair ft)
        {
            this.ct = ct;
            this.cp = cp;
            this.raw = raw;
            FF = ff;
            FT = ft;
        }

        // to_string
        public override string ToString()
        {
            return FF.ToString();
        }

        // properties
        public TEContentType ct { get; private set; }
        public CulPair cp { get; private set; }
        public TxtPair raw { get; private set; }
        public TxtPair FF { get; private set; }    // formatting shown, tags removed
        public TxtPair FT { get; private set; }    // formatting, tags shown
    }
}
