using System.Windows.Forms;

namespace Telvinia.UIForms
{
    /// <summary>
    /// Sees a window message before the control does; true means handled, the control does not get it.
    /// </summary>
    public delegate bool procHandler(ref Message m);
}
