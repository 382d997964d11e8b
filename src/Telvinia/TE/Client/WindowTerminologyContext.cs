/*
 * Docked panel holding a TermViewer that shows terminology for the row selected in the translation
 * grid. Option, terminology and culture messages reset the viewer's fonts and data source and then
 * redraw for the last cell. Selections from the grid named "dgvTranslation" point the viewer at
 * that row's source and target text cells. Changes reported by the viewer pass through hcInv2,
 * which may invalidate the cache and always broadcasts TerminologyChanged.
 */
using System.Drawing;
using System.Windows.Forms;

using Telvinia.UIForms.TE;

using WeifenLuo.WinFormsUI.Docking;

using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Resources;
using Telvinia.TE.Ops;
using Telvinia.TE.Components;

namespace Telvinia.TE.Client
{
	public class WindowTerminologyContext : Window, TrmChgCB
	{
		private TermViewer      trmView;
		private DataGridViewCell curCell;

		public WindowTerminologyContext(SessionIF session)
			: base(session, "WindowTerminologyContext")
		{
			DockAreas = DockAreas.DockLeft | DockAreas.DockRight | DockAreas.DockTop | DockAreas.DockBottom | DockAreas.Float;
			Icon      = Resources.Resources.IconWindowTerminology;
			TabText = Text = "WindowTerminologyContext";
			trmView        = new TermViewer()
				{
					Dock            = DockStyle.Fill,
					notificationCB  = () => hcInv2(false)
				};
			Controls.Add(trmView);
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

		protected override void UpdateLanguage()
		{
		}

		private void UpdateSelf(DataGridViewCell cell)
		{
			// While the panel is hidden, curCell is not updated, so later refreshes use the last
			// cell seen while it was visible.
			if (DockState == DockState.Unknown || DockState == DockState.Hidden)
				return;

			curCell = cell;

			// Header cells have negative indexes; a data source is also required.
			if (cell == null || cell.RowIndex < 0 || cell.ColumnIndex < 0 || !hasDS)
				return;

			if (!Rights.CanReadTerminology)
				return;

			// Columns are looked up by name in the same grid. For example, selecting any cell in
			// row 5 shows row 5's source and target text, and the selected cell becomes the drag
			// source.
			trmView.CurrentSourceCell     = cell.DataGridView[SrcCul.ColNameText, cell.RowIndex];
			trmView.CurrentTargetCell     = cell.DataGridView[TgtCul.ColNameText, cell.RowIndex];
			trmView.CurrentDragSourceCell = cell;
			trmView.UpdateTerminologyContext();
		}

		public override void Update(string name, WindowInfo info, params object[] data)
		{
			switch(info)
			{
			case WindowInfo.Language:
				break;

			case WindowInfo.Help:
				break;

			case WindowInfo.Close:
				break;

			case WindowInfo.TerminologyChanged:
				break;

			case WindowInfo.Initialized:
				UpdateSelf(curCell);
				break;

			case WindowInfo.Options:
			case WindowInfo.TerminologyNew:
			case WindowInfo.TerminologySelected:
			case WindowInfo.CulturesChanged:
				// When there is no data source or no terminology, the viewer is cleared but
				// UpdateSelf still runs.
				if (hasDS && Trms.hasAnyTermi)
				{
					trmView.TargetFont = Ini_.Cols.BuildIniFont(TgtCul);
					trmView.SourceFont = Ini_.Cols.BuildIniFontSource(EffCuls);
					Trms.Selected.SwitchCul(EffCuls, Ini_.useChkCul, PrgSinkDummy.I);
					trmView.DataSource = Trms.Selected;
				}
				else
				{
					trmView.DataSource = null;
				}

				UpdateSelf(curCell);
				break;

			case WindowInfo.CellSelectChanged:
				if(data[1] != null && ((DataGridViewCell)data[1]).DataGridView.Name == "dgvTranslation")
				    UpdateSelf(data[1] as DataGridViewCell);
				break;

			case WindowInfo.DocumentActivated:
				// The viewer is visible only when the activated document is a WindowTranslation.
				trmView.Visible = data != null && data.Length != 0 && data[0] is WindowTranslation;
				break;
			}
		}

		// Hand change - invalidate cache
		public void hcInv2(bool force)
		{
			// With force true the cache is cleared regardless of the setting. The viewer's
			// callback passes false, so AutoInvalidateTermi decides. The notification is sent in
			// both cases and carries the flag.
			if (force || ((SessionIF1)Session_).UserSettings.AutoInvalidateTermi)
				Session_.CacheTrnTrmMarkAsync.InvalidateAll();

			Notify(WindowInfo.TerminologyChanged, new object[] {force});
		}
	}
}
