/*
 * Target header cell with fixed text, a FontHeadTgt font and language ID 0.
 */
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource.IntouchXml
{
    internal class IntouchCellHeadTgt : IntCll
    {
        public IntouchCellHeadTgt()
          : base("Provide translation in this column", (FontSimpleEx)new FontHeadTgt(), 0)
        {
        }
    }
}
