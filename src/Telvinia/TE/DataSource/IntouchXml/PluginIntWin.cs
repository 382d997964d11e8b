/*
 * Registers the font-carrying Intouch format; CvCre returns the shared converter singleton.
 */
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource.IntouchXml
{
    public class PluginIntWin : PluginCvTrnAbs
    {
        public PluginIntWin()
          : base(FmtEnum.intouchxmlwin)
        {
        }

        public override CvCsToComIF CvCre() => (CvCsToComIF)CvCsToComIntWin.I;
    }
}
