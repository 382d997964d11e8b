namespace Telvinia.Data.Base
{
    /// <summary>
    /// A run of Length continuous words of a segment, beginning at word Start and ending at word Last.
    /// </summary>
    public class DocSplitSecCombo
    {
        public DocSplitSecCombo(TxtCul tc, int start, int length)
        {
            TxtCul = tc;
            Start = start;
            Length = length;
        }

        public TxtCul TxtCul { get; private set; }
        public int Start { get; private set; }
        public int Length { get; private set; }
        public int Last { get { return Start + Length - 1; } }

        public override string ToString() { return Start + "+" + Length + ": " + TxtCul; }
    }
}
