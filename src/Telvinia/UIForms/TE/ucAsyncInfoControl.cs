using System.Drawing;
using System.Windows.Forms;

namespace Telvinia.UIForms.TE {
	/// <summary>One row of ucAsyncInfosControl: the text of one running job.</summary>
	public class ucAsyncInfoControl : UserControl {
		private readonly Label lbl = new Label() { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft };

		public ucAsyncInfoControl() {
			Size = new Size(300, 29);
			Controls.Add(lbl);
		}

		public ucAsyncInfoControl(AsyncInfo ai) : this() {
			lbl.Text = ai.Text;
		}
	} // class
} // Nms
