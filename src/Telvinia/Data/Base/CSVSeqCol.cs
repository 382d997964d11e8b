/*
 * Keeps an ordered list of CSVSeq entries, each built from a T value and a char or string. The
 * list starts with one entry holding DocStart and empty text, so last has something to return
 * right after construction, and each add call appends after it.
 */
using System.Collections.Generic;
using System.Linq;

namespace Telvinia.Data.Base
{
    public class CSVSeqCol<T>
    {
        public List<CSVSeq<T>> seqs { get; protected set; }
        public CSVSeq<T> last => seqs.Last();
        public T NL { get; protected set; }
        public T DocStart { get; protected set; }

        public CSVSeqCol(T nl, T docstart)
        {
            NL = nl;
            DocStart = docstart;
            seqs = new List<CSVSeq<T>> { new CSVSeq<T>(DocStart, "") };
        }

        public void add(char c, T t)
        {
            seqs.Add(new CSVSeq<T>(t, c));
        }
        
        public void add(string s, T t)
        {
            seqs.Add(new CSVSeq<T>(t, s));
        }
    }
}
