using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource.IntouchXml
{
    internal class IntouchCellHeadSrc : IntCll
    {
        public IntouchCellHeadSrc()
          : base("Do not edit", (FontSimpleEx)new FontHeadSrc(), 0)
        {
        }
    }
}
