/*
 * A phrase row marked as the document header, holding the same four fields as IntRow.
 */
namespace Telvinia.TE.DataSource.IntouchXml
{
    public class IntRowHead : IntRow
    {
        public IntRowHead(IntCll src, IntCll tgt, string ctx, string pid)
          : base(src, tgt, ctx, pid)
        {
        }

        private IntRowHead(IntRow row0)
          : this(row0.src, row0.tgt, row0.Context, row0.PhraseID)
        {
        }
    }
}
