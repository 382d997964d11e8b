/*
 * Collects XBraberixDoc documents, one per culture, and keeps an index from each text key to a row
 * of cell data per culture. add stores the document under its culture, appends that culture to
 * Culs, and merges each of the document's keys into the index, creating a row for any key seen for
 * the first time. getVal returns null where a culture has no cell for the key.
 */
using System.Linq;

namespace Telvinia.Data.Base
{
    public class XBraberixDocAll : DocAbs<XBraberixRow>
    {
        public XBraberixDocAll(System.Collections.Generic.List<string> src) : base(src, FmtEnum.xnaber)
        {
            this.CulToDoc = new System.Collections.Generic.Dictionary<Cul, XBraberixDoc>();
            this.Culs = new System.Collections.Generic.List<Cul>();
        }

        readonly System.Collections.Generic.Dictionary<string, XBraberixRow> keyToCulToTxt = new System.Collections.Generic.Dictionary<string, XBraberixRow>();
        public System.Collections.Generic.List<string> keys
        {
            get
            {
                return this.keyToCulToTxt.Keys.ToList();
            }
        }

        public XBraberixRow getVals(string k)
        {
            return this.keyToCulToTxt[k];
        }

        public XBraberixCellData getVal(string key, Cul cul)
        {
            // An unknown key throws KeyNotFoundException; only a missing culture yields null.
            return this.keyToCulToTxt[key].ContainsCul(cul) ? this.keyToCulToTxt[key][cul] : null;
        }

        public System.Collections.Generic.List<Cul> Culs { get; private set; }

        public XBraberixDoc this[Cul c]
        {
            get
            {
                return this.CulToDoc[c];
            }
        }

        private System.Collections.Generic.Dictionary<Cul, XBraberixDoc> CulToDoc { get; set; }
        
        public void add(XBraberixDoc doc)
        {
            // Adding a second document for a culture already present throws ArgumentException
            // here, before Culs or the index change.
            this.CulToDoc.Add(doc.Cul, doc);
            this.Culs.Add(doc.Cul);

            foreach(string k in doc.data.Keys)
            {
                if(!this.keyToCulToTxt.ContainsKey(k))
                    this.keyToCulToTxt.Add(k, new XBraberixRow());
                // Example: adding en with keys k1 and k2, then de with k2, gives k1 a row for en
                // only and k2 a row for en and de, so getVal(k1, de) returns null.
                this.keyToCulToTxt[k].Add(doc.Cul, doc.data[k]);
            }
        }
    }
}
