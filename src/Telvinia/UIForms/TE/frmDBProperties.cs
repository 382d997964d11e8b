/*
 * Dialog that shows the properties of a translation database in a property grid (categories and
 * names come from the attributes of DBProperties); the grid edits Props in place, and the caller
 * stores it after OK.
 */
using System.Windows.Forms;
using Telvinia.Data.Base;
using Telvinia.Resources;

namespace Telvinia.UIForms.TE
{
    public class frmDBProperties : Form
    {
        /// <summary>
        /// The toolbar is hidden, and the grid is anchored on all sides so it grows with the form.
        /// </summary>
        private PropertyGrid pgProps;
        private Button btnOK;
        private Button btnCancel;

        public frmDBProperties()
        {
            InitializeComponent();
            ExLngTxts.LocalizeControl(this);
        }

        public DBProperties Props
        {
            // The grid edits the assigned object itself, so after OK this returns that same
            // instance with the changes, or null if none was set.
            get { return (DBProperties)pgProps.SelectedObject; }
            set { pgProps.SelectedObject = value; }
        }

        private void InitializeComponent()
        {
            this.pgProps = new PropertyGrid();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // pgProps
            // 
            this.pgProps.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.pgProps.Location = new System.Drawing.Point(12, 12);
            this.pgProps.Name = "pgProps";
            this.pgProps.Size = new System.Drawing.Size(400, 330);
            this.pgProps.TabIndex = 0;
            this.pgProps.ToolbarVisible = false;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(226, 350);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(90, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(322, 350);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(90, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            // 
            // frmDBProperties
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(424, 385);
            this.Controls.Add(this.pgProps);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.MinimizeBox = false;
            this.Name = "frmDBProperties";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "frmDBProperties";
            this.ResumeLayout(false);
        }
    }
}
