using Telvinia.Component;

namespace Telvinia.Data.Base
{
    /// <summary>
    /// A source and a target text, like IntPair for ints.
    /// </summary>
    public class TxtPair : SrcTgtPair<string>
    {
        public TxtPair(string src, string tgt) : base(src, tgt) { }

        public TxtPair toLower(CulPair cp) { return new TxtPair(Src.ToLower(cp.Src), Tgt.ToLower(cp.Tgt)); }
    }
}
