/*
 * Seeds a search dialog from a window's grid: it makes the window the dialog's owner, takes the
 * current cell's text and passes the grid along, returning early for image cells.
 */
using System.Windows.Forms;

namespace Telvinia.TE.Client
{
    using System.Windows.Forms;
    using Data.Base;
    using Data.RalroRix;
    using UIForms.TE;
    using Forms;

    public abstract class WinTrnTMBase : Window
    {
        protected CnPDataGridView dgv_;

        public WinTrnTMBase(SessionIF s, string n) : base(s, n)
        {
        }

        /// <summary>
        /// The as cast gives null when dgv_ is not a SpellCheckDataGridView.
        /// </summary>
        protected SpellCheckDataGridView dgvS_ => dgv_ as SpellCheckDataGridView;
        protected SpellCheckGrid SpellCheck => dgvS_.SpellCheck;

        public override void SetSearchText(frmSearch dia)
        {
            dia.Owner = this;
            string cellStr = "";
            if (dgv_.CurrentCell != null)
            {
                // Returning here means the dialog gets no text and no grid.
                if (dgv_.CurrentCell is DataGridViewImageCell)
                    return;
                if (dgv_.CurrentCell.IsInEditMode)
                {
                    // While editing, only the selected text is used; with no selection the search
                    // text stays empty.
                    var trb = ((TETextBoxEditingControl)dgv_.EditingControl);
                    if (trb.Selection != null)
                        cellStr = trb.Selection.GetText();
                }
                else
                {
                    cellStr = dgv_.CurrentCell.getTxtTTFmt();
                }
            }

            dia.SetSearchText(cellStr);
            dia.Grid = dgv_;
        }
    }
}
