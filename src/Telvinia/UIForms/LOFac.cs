using System.Windows.Forms;

namespace Telvinia.UIForms
{
    /// <summary>
    /// Makes the layout (lo) of a ucPanel.
    /// </summary>
    public class LOFac
    {
        public virtual LayoutLinearFill create(Control host, bool horz) => new LayoutLinearFill(horz, host);
    }
}
