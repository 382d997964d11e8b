using Telvinia.Component;
using Telvinia.Resources;

namespace Telvinia.UIForms
{
    /// <summary>A PGWDialogwoKey whose title is a text key, formatted with the arguments given.</summary>
    public class PGWDialogwKey : PGWDialogwoKey
    {
        public PGWDialogwKey(BWEventHandlerBase bwe, string key = null, params string[] args)
            : base(bwe, key == null ? string.Empty : ExString.exFmt(ExLngTxts.ExlngDefTxt(key), args))
        {
        }
    }
}
