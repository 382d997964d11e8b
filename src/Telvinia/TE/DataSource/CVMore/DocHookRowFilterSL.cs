using System.IO;
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource.CVMore
{
    /// <summary>
    /// Drops the rows of a loaded document whose image the strike list (black/white list) strikes out.
    /// </summary>
    public class DocHookRowFilterSL : DocHook<StreamSourceIF, CommonDoc>
    {
        private readonly BlackWhiteList bwl;
        private readonly MatchOpts matchOptions;

        public DocHookRowFilterSL(BlackWhiteList bwl, MatchOpts matchOptions)
        {
            this.bwl = bwl;
            this.matchOptions = matchOptions;
        }

        public override void workT(CommonDoc d, PrgSinkIF ps)
        {
            string file = Path.GetFileName(d.Src.First);
            d.Rows.RemoveAll(p => !matchOptions.useImage(file, p, bwl));
        }
    }
}
