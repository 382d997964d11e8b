/*
 * Wraps each side of a culture-tagged text pair in a DocSplit and keeps the original pair
 * alongside.
 */
namespace Telvinia.Data.Base {
  using Telvinia;
  using Telvinia.Component;

  public class DocSplitPair: SrcTgtPair<DocSplit> {
    public DocSplitPair(TxtCulPair tcp): this(tcp.src, tcp.tgt) {
      // Assigned after the chained constructors have built both DocSplit sides.
      this.tcp = tcp;
    }
    public TxtCulPair tcp { get; private set; }

    /// <summary>
    /// Splits source and target separately, each from its own TxtCul.
    /// </summary>
    private DocSplitPair(TxtCul s, TxtCul t)
      : this(new DocSplit(s), new DocSplit(t)) {
    }
    private DocSplitPair(DocSplit s, DocSplit t): base(s, t) {
    }
  }
}
