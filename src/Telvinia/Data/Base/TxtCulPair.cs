/*
 * Pairs two texts with their two cultures and keeps a TxtCul for each side, so both sides also
 * carry their culture-specific lower-case form.
 */
namespace Telvinia.Data.Base
{
    /// <summary>
    /// A source and a target text with their cultures.
    /// </summary>
    public class TxtCulPair
    {
        public TxtCulPair(TxtPair txts, CulPair culs)
        {
            this.txts = txts;
            this.culs = culs;
            // Each side is lowered in its own culture: src with culs.Src and tgt with culs.Tgt.
            src = new TxtCul(txts.Src, culs.Src);
            tgt = new TxtCul(txts.Tgt, culs.Tgt);
        }

        public TxtPair txts { get; private set; }
        public CulPair culs { get; private set; }
        public TxtCul src { get; private set; }
        public TxtCul tgt { get; private set; }

        public override string ToString() { return src + " --> " + tgt; }
    }
}
