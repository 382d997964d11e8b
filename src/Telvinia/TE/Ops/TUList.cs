using System.Collections.Generic;
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.TE.Ops
{
    /// <summary>a named list of translation units (the reports of AsyncTMDelDuplInt/-Ext), written by CVCsToComTUList</summary>
    public class TUList : DocAbs<TUIF>
    {
        public TUList(string name, List<TUIF> tus) : base(new SrcData(name.exToList(), FmtEnum.tulist))
        {
            Rows = tus;
        }
    }
}
