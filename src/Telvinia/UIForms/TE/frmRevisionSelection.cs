/*
 * Shows the revision tree filling the dialog above a ucBtnsOKCancel row, and exposes the chosen
 * revision.
 */
using System.Windows.Forms;
using Telvinia.Data.Base;
using Telvinia.Resources;

namespace Telvinia.UIForms.TE
{
    /// <summary>
    /// Lets the user pick a revision of the database project from its revision tree.
    /// </summary>
    public class frmRevisionSelection : FrmRevisionBase
    {
        private readonly GraphControl graph = new GraphControl { Name = "gcRevisions", Dock = DockStyle.Fill };

        public frmRevisionSelection(SessionIF s)
            : base(s, f => ((frmRevisionSelection)f).graph)
        {
            Controls.Add(graph);
            Controls.Add(new ucBtnsOKCancel { Dock = DockStyle.Bottom });
            Name = nameof(frmRevisionSelection);
            StartPosition = FormStartPosition.CenterParent;
            CreateRevisionTree();
            this.LocalizeControl();
        }

        public Revision SelectedRevision => gc.SelectedRevision;
    }
}
