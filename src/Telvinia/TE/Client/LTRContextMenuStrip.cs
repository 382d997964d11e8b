using System.Windows.Forms;

namespace Telvinia.TE.Client
{
    /// <summary>
    /// A context menu that stays left-to-right over right-to-left text.
    /// </summary>
    public class LTRContextMenuStrip : ContextMenuStrip
    {
        public LTRContextMenuStrip()
        {
            RightToLeft = RightToLeft.No;
        }
    }
}
