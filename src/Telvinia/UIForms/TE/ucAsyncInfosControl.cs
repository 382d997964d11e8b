/*
 * Stacks one row control per AsyncInfo, 29 pixels apart. coll keeps the entries in order, and data
 * maps each Key to its row control.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Telvinia.UIForms.TE {
	// Telvinia.UIForms.TE.ucAsyncInfosControl
	//
	public partial class ucAsyncInfosControl : UserControl {
		public ucAsyncInfosControl() {
			InitializeComponent();
		}

		private Dictionary<String, ucAsyncInfoControl> data = new Dictionary<String, ucAsyncInfoControl>();
		private AsyncInfoColl coll = new AsyncInfoColl();

		private Point getLoc(Int32 rowi) {
			// Row 2 lands at y = 58.
			return new Point(0, rowi*29);
		}

		private Point NextLoc {
			get { return getLoc(coll.Count); }
		}

		public void Rem(AsyncInfo ai) {
			Rem(ai.Key);
		}

		public void Rem(String k) {
			// The keys and the row are fetched before the entry leaves coll. updLocs then places
			// them from the removed row on, in list order.
			List<String> skeys = coll.getSuccKeys(k);
			Int32 rowi = coll.indexof(k);
			coll.Rem(k);
			Controls.Remove(data[k]);
			updLocs(skeys, rowi);
		}

		private void updLocs(List<String> keys, Int32 rowi) {
			foreach(String k in keys)
				data[k].Location = getLoc(rowi++);
		}

		public void Add(AsyncInfo ai) {
			ucAsyncInfoControl aci = new ucAsyncInfoControl(ai);
			// NextLoc is read before coll.Add, so with three rows the new one goes to y = 87.
			aci.Location = NextLoc;
			// A duplicate Key makes data.Add throw after coll.Add has already run.
			coll.Add(ai); data.Add(ai.Key, aci);
			Controls.Add(aci);
		}
	} // class
} // Nms
