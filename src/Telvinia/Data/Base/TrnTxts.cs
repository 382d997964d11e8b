using System.Collections.Generic;

namespace Telvinia.Data.Base
{
    /// <summary>the texts of one translation row per culture, all of one content type</summary>
    public class TrnTxts
    {
        public TrnTxts(TEContentType ct) { this.ct = ct; }

        public TEContentType ct { get; private set; }

        private readonly Dictionary<Cul, Txt> txts = new Dictionary<Cul, Txt>();

        /// <summary>the cultures in the order their texts were added</summary>
        public List<Cul> Culs { get; } = new List<Cul>();

        public void Add(Cul c, string raw)
        {
            txts.Add(c, new Txt(ct, raw));
            Culs.Add(c);
        }

        public void Add(CultureEntry ce, string raw) { Add(ce.Eff, raw); }

        public Txt this[Cul c] { get { return txts[c]; } }

        /// <summary>a text as read (Raw) and with formats shown and tags removed (FF)</summary>
        public class Txt
        {
            public Txt(TEContentType ct, string raw)
            {
                this.ct = ct;
                Raw = raw;
            }

            private readonly TEContentType ct;
            public string Raw { get; private set; }
            public string FF { get { return ct.TagXMLToTelvinia(Raw, false, false); } }

            public override string ToString() { return Raw; }
        }
    }
}
