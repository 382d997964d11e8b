/*
 * Declares the callback that enables or disables one toolstrip item.
 */
using System.Windows.Forms;

namespace Telvinia.TE.Client
{
    public delegate void SetEnabledFunction(ToolStripItem item, bool v);
}
