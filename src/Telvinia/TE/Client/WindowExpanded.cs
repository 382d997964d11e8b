/*
 * Hosts the expand control supplied by whichever document window was last activated, and feeds it
 * the cell that is selected in that window. On DocumentActivated, pending input is validated first
 * and then CreateDetails swaps the hosted control; selection messages from the focused window
 * reach UpdateSelf. The Validating2 flag blocks nested validation while the hosted control
 * validates. Entering the panel sends ExpandActivated with the last selected cell address.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Telvinia.UIForms.TE;

using WeifenLuo.WinFormsUI.Docking;

using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Resources;
using Telvinia.TE.Forms;

namespace Telvinia.TE.Client
{
	public class WindowExpanded : Window
	{
		private ExpandControl         detailcontrol__;
		private string                curFocused__;
		private Window                wnd__;
		private DataGridViewCell      dgvCell__;
		private Point                 curcelladdr = Point.Empty;

		public bool Validating2 { get; private set; }

		public WindowExpanded(SessionIF session)
			: base(session, "WindowExpanded")
		{
			this.Enter += HandleEnter;
			Icon       = Resources.Resources.IconWindowExpanded;
		}

		public override bool CanActivate
		{
			get
			{
				return false;
			}
		}

		public override ContextTypes ContextTypes
		{
			get { return ContextTypes.None; }
		}

		public bool CanExpand { get; private set; }

		/// <summary>
		/// Needs a hosted control: detailcontrol__ is null after Reset or when the active window
		/// supplies none.
		/// </summary>
		public bool ReadOnly
		{
			get { return detailcontrol__.ReadOnly; }
			set { detailcontrol__.ReadOnly = value; }
		}

		protected override void UpdateLanguage()
		{
		}

		private void HandleEnter(object sender, EventArgs e)
		{
			Notify(WindowInfo.ExpandActivated, new object[] { curcelladdr });
		}

		/// <summary>
		/// Does nothing when no control is hosted, so detailcontrol__ is non-null past the guard. A
		/// null cell leaves the control read-only.
		/// </summary>
		private void UpdateSelf(DataGridViewCell cell)
		{
			if (!CanExpand)
				return;

			dgvCell__ = cell;

			detailcontrol__.ReadOnly = cell == null;
			detailcontrol__.UpdateCell(cell);
		}

		private void CreateDetails(ExpandControl expand)
		{
			if (expand == null)
			{
				CanExpand = false;
				Controls.Remove(detailcontrol__);
				detailcontrol__ = null;
			}
			else
			{
				// Offering the control that is already hosted changes nothing, so the current cell
				// is kept. A new control starts empty and read-only through UpdateSelf(null) until
				// a selection arrives.
				if (detailcontrol__ != expand)
				{
					Controls.Remove(detailcontrol__);

					detailcontrol__ = expand;

					CanExpand = true;

					if (!Controls.Contains(detailcontrol__))
					{
						Controls.Add(detailcontrol__);
					}

					detailcontrol__.Show();

					UpdateSelf(null);
				}
			}
		}

		public void Reset()
		{
			ValidateInput();
			Controls.Remove(detailcontrol__);
			detailcontrol__ = null;
			dgvCell__       = null;
			curcelladdr     = Point.Empty;
			CanExpand       = false;
		}

		/// <summary>
		/// The flag is raised around the call so that a nested call from the control's own
		/// validation returns at once.
		/// </summary>
		public void ValidateInput()
		{
			if (Validating2)
				return;

			Validating2 = true;

			if (detailcontrol__ != null)
			{
				detailcontrol__.ValidateInput();
			}

			Validating2 = false;
		}

		public override void Update(string name, WindowInfo info, params object[] data)
		{
			switch (info)
			{
				case WindowInfo.Language:
					break;
				case WindowInfo.Help:
					break;
				case WindowInfo.Close:
					break;
				case WindowInfo.Options:
					break;
				case WindowInfo.OptionsRtlInputChanged:
					// Rebuilds the hosted control only when the RTL input setting changed and a
					// document window is active.
					if (UserSettingsChanged["EnableRTLInput"] && wnd__ != null)
					{
						ValidateInput();
						CreateDetails(wnd__.GetExpandControl());
						Notify(WindowInfo.ExpandChanged);
						Notify(WindowInfo.RmvMouseObj);
					}
					break;
				case WindowInfo.ActivatedCellChanged:
					if (name == curFocused__)
					{
						UpdateSelf(dgvCell__);
					}
					break;
				case WindowInfo.CellSelectChanged:
					// Only selections from the focused window count: data[0] is the cell address
					// as a Point and data[1] the cell.
					if (name == curFocused__ && data[0] != null && data[1] != null)
					{
						curcelladdr = (Point)data[0];
						UpdateSelf(data[1] as DataGridViewCell);
					}
					break;
				case WindowInfo.DocumentActivated:

					if (data != null)
					{
						Window t = data[0] as Window;

						if (t != null)
						{
							curFocused__ = t.Name;
							wnd__ = t;
							ValidateInput();
							CreateDetails(wnd__.GetExpandControl());
							Notify(WindowInfo.ExpandChanged);
							Notify(WindowInfo.RmvMouseObj);
							// Returning here skips the clearing steps below.
							return;
						}
					}

					// Reached when data is null or its first item is not a Window, so the panel is
					// emptied.
					ValidateInput();
					CreateDetails(null);
					curFocused__ = null;
					wnd__        = null;
					break;
			}
		}
	}
}
