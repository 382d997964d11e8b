using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource.IntouchXml
{
    /// <summary>
    /// A conversion plugin for the "convert" command: its format names it.
    /// </summary>
    public abstract class PluginCvTrnAbs : PluginCvIF
    {
        protected PluginCvTrnAbs(FmtEnum fmt)
        {
            this.Fmt = fmt;
        }

        public FmtEnum Fmt { get; private set; }

        public string Name => this.Fmt.ToString();

        public string Frdl => this.Fmt.ToString();

        public abstract CvCsToComIF CvCre();
    }
}
