/*
 * Groups several documents of type T under string keys and records those keys, together with a
 * format, as its SrcData. Documents are read by key, and Keys returns a copy of the key list.
 * ConvSingles renames every key through a file mapper. First returns the single document only when
 * exactly one is held.
 */
using System.Collections.Generic;
using System.Linq;

namespace Telvinia.Data.Base
{
    public class DocAgg<T> : DocIF
    {
        public DocAgg(FmtEnum f, string n, T root) : this(f, Telvinia.Component.ExDic.ExtoDicNrm(n, root))
        {
        }
        
        private Dictionary<string, T> docs { get; set; }
        public System.Collections.Generic.List<string> Keys
        {
            get
            {
                return new System.Collections.Generic.List<string>(this.docs.Keys);
            }
        }

        public T this[string sub]
        {
            get
            {
                return this.docs[sub];
            }
        }

        public void ConvSingles(Telvinia.Component.FileMapperIF fm)
        {
            // Src is not changed here, so it keeps the keys given at construction.
            this.docs = Telvinia.Component.ExDic.ExCvKeyNrm(this.docs, p => fm.map(p));
        }

        public DocAgg(FmtEnum f, System.Collections.Generic.IDictionary<string, T> docs)
        {
            this.docs = Telvinia.Component.ExDic.ExtoDicNrm(docs);
            // Src is built from the keys of the argument rather than from the stored copy.
            this.Src = new SrcData(docs.Keys, f);
        }

        public SrcData Src { get; set; }

        public T First
        {
            get
            {
                // With zero or several documents this throws a NullReferenceException, which is
                // what throw null raises.
                if(this.docs.Count != 1)
                    throw null;
                return this.docs.First().Value;
            }
        }
    }
}
