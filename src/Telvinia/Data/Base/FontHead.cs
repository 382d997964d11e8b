

namespace Telvinia.Data.Base {
    public class FontHeadSrc : FontSimpleEx {
        public FontHeadSrc() : base(
            "Do not edit",
            "Do not edit",
            0f) { }
    }

    public class FontHeadTgt : FontSimpleEx {
        public FontHeadTgt() : base(
            "Can Edit",
            "Can Edit",
            1f) { }
    }
}
