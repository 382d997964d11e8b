/*
 * Lets the user pick an optional lower and an optional upper priority bound, each switched on by
 * its own checkbox. The last choice is kept in static fields, so it is shared by all instances:
 * the constructor loads it and the host form's FormClosed event saves it. Every checkbox or number
 * change re-checks Valid to enable OK. The host form's FormClosing event also blocks an OK close
 * while the range is invalid. Pri turns the current choice into a selection object.
 */
using System;
using System.Windows.Forms;
using Telvinia.Data.Base;

namespace Telvinia.UIForms.TE {
	/// <summary>
	/// <p>Schnittstelle für eine Filterung der Transaktionen nach Priorität, wobei ein Minimum, ein Maximum,
	/// oder ein Minimum und ein Maximum spezifiziert werden kann.</p>
	/// <p>Die aktuelle Auswahl kann mit der Eigenschaft <see cref="Pri"/> abgerufen werden.</p>
	/// </summary>
	public partial class ucTrmFilterPriOnly : UserControl {
		private Form hostForm;

		public ucTrmFilterPriOnly() {
			InitializeComponent();
			load();
			EventHandler attach = delegate(object o, EventArgs e) {
				Form f = FindForm();
				if (f == hostForm) return;
				if (hostForm != null) {
					hostForm.FormClosing -= new FormClosingEventHandler(hFormClosing);
					hostForm.FormClosed  -= new FormClosedEventHandler(hFormClosed);
				}
				hostForm = f;
				if (f != null) {
					f.FormClosing += new FormClosingEventHandler(hFormClosing);
					f.FormClosed  += new FormClosedEventHandler(hFormClosed);
				}
			};
			ParentChanged += attach;
			Load += attach;
		}

		/// <summary>
		/// The defaults are a lower bound of 50 that is used and an upper bound of 99 that is not.
		/// </summary>
		private static Boolean lumin = true, lumax = false;
		private static Int32 lmin = 50, lmax = 99;

		private void load() {
			// load applies the checkboxes' state itself, so the number boxes and OK match the
			// restored values even where no value changes.
			useMin = lumin; useMax = lumax; MinPri = lmin; MaxPri = lmax;
			hcChkChg(this, EventArgs.Empty);
		}

		private void save() {
			lumin = useMin; lumax = useMax; lmin = MinPri; lmax = MaxPri;
		}

		public Int32 MinPri {
			get { return Convert.ToInt32(numMinPri.Value); }
			// The numeric field keeps its default range of 0 to 100, so a value outside it throws
			// ArgumentOutOfRangeException.
			set { numMinPri.Value   =            value ; }
		}

		public Int32 MaxPri {
			get { return Convert.ToInt32(numMaxPri.Value); }
			set { numMaxPri.Value   =            value ; }
		}

		public bool useMin {
			get { return chkMin.Checked; }
			set { chkMin.Checked = value; }
		}

		public bool useMax {
			get { return chkMax.Checked; }
			set { chkMax.Checked = value; }
		}

		private void hcNumChg(Object sender, EventArgs e) {
			updateBtn();
		}

		public Boolean Valid {
			// A used lower bound must be at least 1 and a used upper bound at most 99. The order
			// check is skipped only when exactly one bound is used: with min 60 and max 40, both
			// checked gives false, min only gives true.
			get { return (!useMin || MinPri > 00) && (!useMax || MaxPri < 100) && ((useMin ^ useMax) || MinPri <= MaxPri); }
		}

		private void hcChkChg(object sender, EventArgs e) {
			numMinPri.Enabled = chkMin.Checked;
			numMaxPri.Enabled = chkMax.Checked;
			updateBtn();
		}

		private void updateBtn() {
			btnOK.Enabled = Valid;
		}

		private void hFormClosing(Object sender, FormClosingEventArgs e) {
			// Using |= keeps a cancel set by other handlers, and Cancel closes are never blocked.
			e.Cancel |= (FindForm().DialogResult == DialogResult.OK) && !Valid;
		}

		private void hFormClosed(Object sender, FormClosedEventArgs e) {
			// Saves on every close, so a cancelled choice is remembered too.
			save();
		}

		/// <summary>
		/// <p>Die aktuell eingestellten Prioritätsgrenzen als <see cref="PrioritySelectionIF"/>.</p>
		/// <list type="bullet">
		///   <item><p>Wird nur die untere Prioritätsgrenze eingesetzt, so wird ein <b>PrioritySelectionGTE</b> zurückgegeben
		///     mit der eingesetzten unteren Prioritätsgrenze.</p></item>
		///   <item><p>Ist die untere Prioritätsgrenze nicht eingesetzt, so wird ein <b>PrioritySelectionLTE</b> zurückgegeben
		///     mit der oberen Prioritätsgrenze.</p></item>
		///   <item><p>Werden beide Prioritätsgrenzen eingesetzt, wird ein <b>PrioritySelectionGrp</b> zurückgegeben
		///     mit beiden Argumenten <b>PrioritySelectionGTE</b> und <b>PrioritySelectionLTE</b>.</p></item>
		/// </list>
		/// </summary>
		public PrioritySelectionIF Pri {
			// With neither bound checked, !useMin selects the LTE branch with MaxPri.
			get { return !useMin || !useMax ? !useMin ? (PrioritySelectionIF)new PrioritySelectionLTE(MaxPri)
			                                          : (PrioritySelectionIF)new PrioritySelectionGTE(MinPri)
			                                        : new PrioritySelectionGrp(new PrioritySelectionIF[] { new PrioritySelectionGTE(MinPri), new PrioritySelectionLTE(MaxPri) }); }
		}
	}
}
