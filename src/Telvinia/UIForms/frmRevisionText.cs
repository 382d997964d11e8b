/*
 * Dialog that asks for the comment of a new database revision; the caller reads txtRevisionText
 * after OK.
 */
using System.Windows.Forms;
using Telvinia.Resources;

namespace Telvinia.UIForms
{
    public class frmRevisionText : Form
    {
        private Label lblRevisionText;
        /// <summary>
        /// Only this field is internal, so code in the same assembly can read the comment after OK.
        /// </summary>
        internal TextBox txtRevisionText;
        private Button btnOK;
        private Button btnCancel;

        public frmRevisionText()
        {
            InitializeComponent();
            // Localization follows InitializeComponent, when every control exists with its Name.
            ExLngTxts.LocalizeControl(this);
        }

        private void InitializeComponent()
        {
            this.lblRevisionText = new Label();
            this.txtRevisionText = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // lblRevisionText
            // 
            this.lblRevisionText.AutoSize = true;
            this.lblRevisionText.Location = new System.Drawing.Point(12, 12);
            this.lblRevisionText.Name = "lblRevisionText";
            this.lblRevisionText.Text = "Revision";
            // 
            // txtRevisionText
            // 
            this.txtRevisionText.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtRevisionText.Location = new System.Drawing.Point(12, 30);
            this.txtRevisionText.Multiline = true;
            this.txtRevisionText.Name = "txtRevisionText";
            this.txtRevisionText.ScrollBars = ScrollBars.Vertical;
            this.txtRevisionText.Size = new System.Drawing.Size(318, 80);
            this.txtRevisionText.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(144, 118);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(90, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(240, 118);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(90, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            // 
            // frmRevisionText
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(342, 153);
            this.Controls.Add(this.lblRevisionText);
            this.Controls.Add(this.txtRevisionText);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.Name = "frmRevisionText";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "frmRevisionText";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
