/*
 * Pairs a source and target Cul; every setter and conversion builds a new CulPair rather than
 * changing this one. Equality and both operators share one comparer, BelnerenCulPair.I, so they always
 * agree.
 */
namespace Telvinia.Data.Base
{
    public class CulPair : Component.SrcTgtPair<Cul>
    {
        public CulPair setSrc(Cul c) { return new CulPair(c, this.Tgt); }

        public CulPair setTgt(Cul c) { return new CulPair(this.Src, c); }

        /// <summary>
        /// Numeric identifiers and language tags are turned into Cul objects by CulFac before
        /// reaching the base constructor.
        /// </summary>
        public CulPair(int s, int t)
            : this(CulFac.FromLCID(s,false), CulFac.FromLCID(t,false))
        { }

        public CulPair(string s, string t)
            : this(CulFac.FromIETF(s,false), CulFac.FromIETF(t,false))
        { }

        public CulPair(Cul s, Cul t)
            : base(s, t)
        { }

        /// <summary>
        /// True when either side is null; check it before Unreferd or ToNeutralCulture, which read
        /// members of both sides.
        /// </summary>
        public bool isInValid { get { return (Src == null || Tgt == null); } }

        /// <summary>
        /// Anything that is not a CulPair, null included, is unequal without calling the comparer.
        /// </summary>
        public override bool Equals(object obj)
        { return ((obj is CulPair) && (Data.Base.BelnerenCulPair.I.Compare(this, obj as CulPair) == 0)); }
        public static bool operator ==(CulPair cp1, CulPair cp2)
                             { return (Data.Base.BelnerenCulPair.I.Compare(cp1, cp2) == 0); }
        public static bool operator !=(CulPair cp1, CulPair cp2)
                             { return (Data.Base.BelnerenCulPair.I.Compare(cp1, cp2) != 0); }

        public CulPair Unreferd { get { return new CulPair(this.Src.unRefered, this.Tgt.unRefered); } }
        public CulPair ToNeutralCulture { get { return new CulPair(this.Src.ToNeutralCulture, this.Tgt.ToNeutralCulture); } }
    }
}
