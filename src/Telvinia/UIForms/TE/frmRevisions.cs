/*
 * Manages revisions in a dialog where a graph shows the tree and four buttons create, switch to,
 * delete or close. Each handler first checks s_.isRevisionAllowed and stops on false, then acts
 * and calls update to rebuild the tree and reset the buttons. NeedsReload turns true when a switch
 * succeeds and is never reset, so it reports any successful switch during the dialog's life.
 */
using System.Drawing;
using System.Windows.Forms;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Resources;
using Telvinia.TE.Ops;

namespace Telvinia.UIForms.TE
{
    /// <summary>
    /// The revision tree of a database data source: create a revision of the working copy, switch the data to the
    /// selected revision (NeedsReload tells the caller to load the data again) or delete the selected one.
    /// </summary>
    public class frmRevisions : FrmRevisionBase
    {
        private readonly GraphControl graph = new GraphControl() { Name = "graph", Dock = DockStyle.Fill };
        private readonly Button btnCreate, btnSwitch, btnDelete;

        public frmRevisions(SessionIF s) : base(s, f => ((frmRevisions)f).graph)
        {
            Name = "frmRevisions";
            Text = "frmRevisions";
            ClientSize = new Size(640, 480);
            StartPosition = FormStartPosition.CenterParent;
            btnCreate = btn("btnCreate", hCreate);
            btnSwitch = btn("btnSwitch", hSwitch);
            btnDelete = btn("btnDelete", hDelete);
            var btnClose = btn("btnClose", Close);
            // DialogResult Cancel together with CancelButton lets the Escape key close the dialog
            // too.
            btnClose.DialogResult = DialogResult.Cancel;
            CancelButton = btnClose;
            var pnl = new FlowLayoutPanel() { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
            // The right-to-left flow puts btnClose at the right edge and btnCreate farthest left.
            pnl.Controls.AddRange(new Control[] { btnClose, btnDelete, btnSwitch, btnCreate });
            // The Fill graph is added before the Bottom panel because WinForms docks the last
            // added control first, so the panel takes its strip and the graph fills the rest.
            Controls.Add(graph);
            Controls.Add(pnl);
            // A mouse down only refreshes the button states; the tree is rebuilt only by update.
            graph.MouseDown += (o, e) => updateButtons();
            this.LocalizeControl();
            update();
        }

        /// <summary>The data was switched to another revision and must be loaded again.</summary>
        public bool NeedsReload { get; private set; }

        private Button btn(string name, System.Action a)
        {
            var b = new Button() { Name = name, Text = name, AutoSize = true };
            b.Click += (o, e) => a();
            return b;
        }

        private void update()
        {
            CreateRevisionTree();
            updateButtons();
        }

        private void updateButtons()
        {
            btnCreate.Enabled = ds != null;
            btnSwitch.Enabled = hasSelection && !isCurrent && !isWorkingcopy;
            btnDelete.Enabled = hasSelection && !isCurrent && !isWorkingcopy && !isRoot;
        }

        private void hCreate()
        {
            if (!s_.isRevisionAllowed("frmRevisions.RevisionChangeNotAllowed")) return;
            ActionsRev.RevCre(ds);
            update();
        }

        private void hSwitch()
        {
            if (!s_.isRevisionAllowed("frmRevisions.RevisionChangeNotAllowed")) return;
            // The revision is read into a local before the worker starts, so the lambda uses it
            // even if the graph changes.
            var rev = gc.SelectedRevision;
            var pg = new PGWDialogwKey(new BWEventHandlerDel(wa => ds.SwitchToRevision(rev, false, wa.ps)), "progress.SwitchRevision");
            pg.DoWorkerAndWait(false);
            // With |=, a failed later switch cannot clear a reload that an earlier one required.
            NeedsReload |= pg.Success;
            update();
        }

        private void hDelete()
        {
            if (!s_.isRevisionAllowed("frmRevisions.RevisionChangeNotAllowed")) return;
            ActionsRev.RevDel(ds, gc.SelectedRevision);
            update();
        }
    }
}
