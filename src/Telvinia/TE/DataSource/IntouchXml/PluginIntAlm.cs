/*
 * Registers the alarm Intouch format; CvCre returns the shared converter singleton.
 */
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource.IntouchXml
{
    public class PluginIntAlm : PluginCvTrnAbs
    {
        public PluginIntAlm()
          : base(FmtEnum.intouchxmlalm)
        {
        }

        public override CvCsToComIF CvCre() => (CvCsToComIF)CvCsToComIntAlm.I;
    }
}
