using System.Windows.Forms;
using Telvinia.Data.RalroRix;

namespace Telvinia.TE.Forms
{
    public abstract class ExpandControl : UserControl
    {
        public abstract bool ReadOnly { get; set; }

        /// <summary>
        /// Validates the currently edited input or does nothing
        /// </summary>
        public abstract void ValidateInput();

        /// <summary>
        /// Updates the control to display the settings of the given cell.
        /// </summary>
        public abstract void UpdateCell(DataGridViewCell cell);
    }
}
