using System.Windows.Forms;
using PJLControls;

namespace Telvinia.UIForms.TE;

public partial class ucTermCre : ucTabbed {
	private System.ComponentModel.IContainer components = null;

	protected override void Dispose(bool disposing) {
		if (disposing && (components != null)) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	#region Windows Form Designer generated code

	private void InitializeComponent() {
		this.SuspendLayout();
		// 
		// ucTermAdd
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Name = "ucTermAdd";
		this.ResumeLayout(false);

	}

	#endregion
}
