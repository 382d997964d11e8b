namespace Telvinia.Component
{
    /// <summary>One section of a text (a tag, a run of letters, digits, white space or other signs).</summary>
    public class TxtSec02
    {
        public TxtSec02(TxtSecType typ, int index, int beg, int len, string whole)
        {
            Typ = typ;
            Index = index;
            Beg = beg;
            Len = len;
            Txt = whole.Substring(beg, len);
        }

        public TxtSecType Typ { get; }
        public int Index { get; }
        public int Beg { get; }
        public int Len { get; }
        public string Txt { get; }

        public bool IsTag => Typ == TxtSecType.tag;
        public bool IsNotTag => !IsTag;
        public bool IsNum => Typ == TxtSecType.num;
    }
}
