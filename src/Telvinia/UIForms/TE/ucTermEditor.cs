/*
 * Builds an editor of term relations: a filter, a grid of terms in the selected source cultures,
 * and source and target term lists with a property editor. Picking a grid row fills both lists
 * from that row's relation; entering a list makes it the active one, whose selected term feeds the
 * property editor. Adds, removals and commits go through the selected terminology, then the grid
 * and lists are refilled and reselected. Handlers work inside a token of updateControlEvent, built
 * on updateControls, which enables controls by the current edit activity.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.TE.Components;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Telvinia.UIForms.TE
{
	public static class ExtTermEditActivity
	{
		/// <summary>
		/// The activities that create something; hEditProp leaves them in place while the property
		/// editor reports edits.
		/// </summary>
		public static readonly TermEditActivity[] adders =
			new TermEditActivity[] {
				TermEditActivity.NewTrmSrc,
				TermEditActivity.NewTrmTgt,
				TermEditActivity.NewRel,
			};

		public static bool isAdd(this TermEditActivity a)
		{
			return adders.Contains(a);
		}
	}

	public partial class ucTermEditor : TermEditorBaseNEW
	{
		ucTermPropEditorEx ucProps;
		ucGridDisplayTrm ucGrid;
		ucListInputTrm ucListTrmSrc;
		ucListInputTrm ucListTrmTgt;
		ucBtnsAddRem ucBtnsTrmSrc;
		ucBtnsAddRem ucBtnsTrmTgt;
		ucBtnsUpdRej ucBtnsPrp;
		ucBtnsAddRem ucBtnsRel;
		ucBtnGrp btnCnt;
		ucTermFilter ucFilter;
		ucWrapPanel pnlRel;
		ucWrapPanel pnlLists;
		ucWrapPanel pnlListTgt;
		ucWrapPanel pnlListSrc;
		ucFillPanel pnlBot;
		ucFillPanel pnlGrid;
		ucListInputTrm lastlistinput;

		/// <summary>
		/// The count column reads termcount__.Individual through a lambda on each display, so
		/// assigning a new result here is seen without rebuilding the columns.
		/// </summary>
		TermCountResult termcount__ = new TermCountResult(null, 0, 0);

		public virtual void UpdateTermCounts(PrgSinkIF ps, bool lower, List<Cul> culs)
		{
			// Counts over the session's data store for the current TC and the given cultures;
			// lower is handed to TermCounter.
			termcount__ = new TermCounter(lower).Count(ps, Session_.DS, TC, culs);
		}

		public void FillDgv(bool update)
		{ }

		void hTrmCnt()
		{
			// Runs the count in a progress dialog and waits for it, with lower false and only the
			// selected source cultures, then repaints the grid so the count column shows the new
			// figures.
			new PGWDialogwKey(new BWEventHandlerDel(wa => UpdateTermCounts(wa.ps, false, Culs.selSrcs)), "progress.UpdateTermCount").DoWorkerAndWait(true);
			ucGrid.Refresh();
		}

		readonly Func<TermiCuls> gCuls_;

		private ColDscColl<TrmIF> cols()
		{
			// Order matters: x[1], the text column, supplies the ColumnID handed to ColDscColl as
			// its first argument.
			var x = new List<ColDsc<TrmIF>>()
				{ new ColDscImgTrmTyp(), new ColDscStrTrmTxt(), new ColDscImgTrmPOS(), new ColDscNumTrmCnt(() => termcount__.Individual), new ColDscStrTrmRel() };
			return new ColDscColl<TrmIF>(x[1].ColumnID, x);
		}

		readonly TermFontSetPair tfnts = new TermFontSetPair();

		TCIF tc_;

		public CulPair dsCuls { get { return Culs?.culs; } }

		readonly Func<SessionIF> gSess_;

		Telvinia.Component.TokenedEvent updateControlEvent;

		public ucTermEditor(Func<SessionIF> gSess, Func<TermiCuls> gdsCuls) : base(false)
		{
			gCuls_ = gdsCuls;
			gSess_ = gSess;
			updateControlEvent = new TokenedEvent(updateControls);
			// init runs while holding a token of updateControlEvent, the same pattern each handler
			// below uses.
			using (updateControlEvent.getToken())
			{
				init();
			}
		}

		void init()
		{
			ucListTrmSrc = new ucListInputTrm();
			ucListTrmTgt = new ucListInputTrm();

			ucListTrmSrc.DisplayMember = ucListTrmTgt.DisplayMember = nameof(TrmIF.Txt);
			ucListTrmSrc.SelectedItemChanged += hListIndexSrc;
			ucListTrmTgt.SelectedItemChanged += hListIndexTgt;

			ucListTrmSrc.Enter += hListEnter;
			ucListTrmTgt.Enter += hListEnter;

			ucProps = new ucTermPropEditorEx();
			ucProps.evEditedChg += hEditProp;

			ucFilter = new ucTermFilter();
			ucFilter.evEditedChg += heEditFilter;
			ucFilter.evCommit += hUpdFilter;
			ucFilter.evChg += hChgFilter;

			ucGrid = new ucGridDisplayTrm("Relationen");
			ucGrid.Columns = cols();
			ucGrid.evActRow += hActRow;

			ucBtnsPrp = new ucBtnsUpdRej();
			ucBtnsRel = new ucBtnsAddRem();

			ucBtnsTrmSrc = new ucBtnsAddRem();
			ucBtnsTrmTgt = new ucBtnsAddRem();
			ucBtnsTrmSrc.Add += hAddTrmSrc;
			ucBtnsTrmSrc.Rem += hRemTrmSrc;
			ucBtnsTrmTgt.Add += hAddTrmTgt;
			ucBtnsTrmTgt.Rem += hRemTrmTgt;
			ucBtnsRel.Add += hAddRel;
			ucBtnsRel.Rem += hRemRel;
			ucBtnsPrp.Upd += hCommitProps;
			ucBtnsPrp.Rej += hRejProps;

			btnCnt = new ucBtnGrp("Count", hTrmCnt, false);

			// Nesting: each list joins its add/remove buttons, both lists with the property editor
			// and its update/reject buttons form pnlRel, and the grid with the relation buttons
			// and count button forms pnlGrid.
			pnlListSrc = new ucWrapPanel(false, ucListTrmSrc, ucBtnsTrmSrc);
			pnlListTgt = new ucWrapPanel(false, ucListTrmTgt, ucBtnsTrmTgt);

			pnlLists = new ucWrapPanel(true, pnlListSrc, pnlListTgt);

			pnlRel = new ucWrapPanel(false, pnlLists, ucProps, ucBtnsPrp);

			pnlGrid = new ucFillPanel(ucGrid, false, ucGrid, ucBtnsRel, btnCnt);
			pnlBot = new ucFillPanel(pnlGrid, true, pnlGrid, pnlRel);

			lo.Fill(pnlBot, new Size(1600, 1080), false, ucFilter, pnlBot);
		}

		protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e)
		{
			base.OnPreviewKeyDown(e);
		}

		void hKeyPress(object o, KeyPressEventArgs e)
		{
			char c = e.KeyChar;
			// Enter commits and Escape (27) rejects, but only while a term is being edited; in
			// other activities both keys do nothing.
			if (c == '\r')
			{
				if (edit == TermEditActivity.EditTrm)
					hCommitProps();
			}
			else if (c == 27)
			{
				if (edit == TermEditActivity.EditTrm)
					hRejProps();
			}
		}

		void heEditFilter()
		{
			using (updateControlEvent.getToken())
			{
				// Filter editing sets the Filter activity, which updateControls uses to lock the
				// lists, buttons and grid.
				edit = ucFilter.Edited ? TermEditActivity.Filter : TermEditActivity.NONE;
			}
		}
		void hEditProp()
		{
			using (updateControlEvent.getToken())
			{
				// While a term or relation is being added the activity is kept, so editing its
				// properties does not turn it into EditTrm.
				if (!edit.isAdd())
				{
					edit = ucProps.Edited
						? TermEditActivity.EditTrm
						: TermEditActivity.NONE;
				}
			}
		}

		void hListEnter(object o, EventArgs e)
		{
			lastlistinput = o as ucListInputTrm;
			((o == ucListTrmSrc) ? ucListTrmTgt : ucListTrmSrc).ListBoxSelected = false;
			SrcAct = (o == ucListTrmSrc);
			FillTermProps();
		}

		/// <summary>
		/// Selection changes in the inactive list are ignored so they do not overwrite the property
		/// editor.
		/// </summary>
		void hListIndexSrc() { if (SrcAct) { FillTermProps(); } }
		void hListIndexTgt() { if (!SrcAct) { FillTermProps(); } }

		void hCommitProps()
		{
			using (updateControlEvent.getToken())
			{
				// EditTrm writes the editor's data into the active term with the current time and
				// user, saves it, then reloads the editor from the term. The grid lists only
				// source terms, so it is repainted only when the source list is active.
				if (edit == TermEditActivity.EditTrm)
				{
					// Modify
					ActTerm.SetVals(ucProps.TermData.data, DateTime.Now, user);
					Termi.UpdTrm(ActTerm);
					using (updateControlEvent.getToken())
					{
						ucProps.Edited = false;
					}
					ActList.Invalidate();
					ucProps.TermData = ActTerm.data;
					if (SrcAct) ucGrid.Invalidate();
				}
				else
					if (edit != TermEditActivity.NewRel)
				{
					// new
					if (edit == TermEditActivity.NewTrmSrc)
						addTrm_(true, ucProps.TermData.data);
					else
						if (edit == TermEditActivity.NewTrmTgt)
						addTrm_(false, ucProps.TermData.data);
					else throw null;
				}
				// A commit that returns normally always ends with no activity.
				edit = TermEditActivity.NONE;
			}
		}

		void hRejProps()
		{
			using (updateControlEvent.getToken())
			{
				FillTermProps();
				edit = TermEditActivity.NONE;
			}
		}

		void hAddRel()
		{
			using (updateControlEvent.getToken())
			{
				// Asks for a new source term in a dialog and adds it with null in place of rel; a
				// cancelled dialog adds nothing. The new term is then selected in the grid.
				var td = getNewTermData(dsCuls.Src);
				if (td == null) return;

				var t = Termi.AddTrm(td.Typ, td.Txt, dsCuls.Src, td.Cat, td.POS, td.Dsc, Trm.DefPrio, null);

				updateGridContentAndSel(t);
			}
		}

		void hRemRel()
		{
			using (updateControlEvent.getToken())
			{
				var i = ucGrid.SelectedIndex;
				// Deletes the selected row's relation, then refills the grid and the target list
				// and tries to keep the grid selection in the source list.
				Termi.DelRel(rel);
				updateGridContent();
				FillListInput(ucListTrmTgt);
				FillListInputandSel(ucListTrmSrc, GridSelection);
				ucListTrmSrc.Select();
			}
		}

		TrmData getNewTermData(Cul cul)
		{
			var td = TrmData.CreateDefault(cul);
			// The dialog starts from default data for cul and offers all selected cultures; null
			// comes back when exShow returns false, and updateControlEvent is raised only on
			// success.
			var tpe = new ucTermPropEditor() { Culs = Culs.selAll, TermData = td, Cul = cul };
			if (!WinDialogTE.exShow(this, tpe, () => tpe.Valid, false))
				return null;

			updateControlEvent.Raise();

			return tpe.TermData;
		}

		void AddTrmInControl(bool src)
		{
			using (updateControlEvent.getToken())
			{
				// The editor is loaded with defaults for that side's culture and the activity is
				// set, so the later commit in hCommitProps calls addTrm_.
				ucProps.TermData = TrmDataEx.CreateDefault(src ? dsCuls.Src : dsCuls.Tgt, user);
				edit = src ? TermEditActivity.NewTrmSrc : TermEditActivity.NewTrmTgt;
			}
		}
		public string user
		{
			// Always the fixed name "unknown", stamped on committed edits and new default data.
			get {
				return "unknown";
			}
		}

		void AddTrmByDialog(bool src)
		{
			var cul = src ? dsCuls.Src : dsCuls.Tgt;
			using (updateControlEvent.getToken())
			{
				var td = getNewTermData(cul);
				if (td == null)
				{
					// A cancelled dialog returns focus to the list entered last.
					lastlistinput.Select();
					return;
				}
				addTrm_(src, td);
			}
		}

		void addTrm_(bool src, TrmData td)
		{
			var ucl = src ? ucListTrmSrc : ucListTrmTgt;

			// The new term joins the relation of the current grid row; a new source term is also
			// put into the grid and selected, then the list is refilled with the term selected and
			// focused.
			var t = Termi.AddTrm(td.Typ, td.Txt, src ? dsCuls.Src : dsCuls.Tgt, td.Cat, td.POS, td.Dsc, Trm.DefPrio, rel);

			if (src) updateGridContentAndSel(t);
			FillListInputandSel(ucl, t);
			ucl.Select();
		}

		void hAddTrmSrc()
		{
			AddTrmInControl(true);
		}
		void hAddTrmTgt()
		{
			AddTrmInControl(false);
		}

		void hRemTrm(bool src)
		{
			using (updateControlEvent.getToken())
			{
				var ucl = src ? ucListTrmSrc : ucListTrmTgt;
				var t = ucl.SelectedItem;
				// Selection moves on before deletion, so the refill below can keep that next term
				// selected.
				ucl.SelectNext();
				Termi.DelTrm(t);
				if (src) updateGridContentAndSel(null);
				FillListInputandSel(ucl);
			}
		}

		void hRemTrmSrc() { hRemTrm(true); }
		void hRemTrmTgt() { hRemTrm(false); }
		[Browsable(false)]
		public RelIF rel
		{
			get {
				var t = ucGrid.SelectedItem;
				// Null when no grid row is selected.
				return t == null ? null : t.rel;
			}
		}

		[Browsable(false)]
		public TrmIF GridSelection {
			get {
				return ucGrid.SelectedItem;
			}
			set {
				ucGrid.SelectedItem = value;
			}
		}

		[Browsable(false)]
		public TrmIF SrcSel
		{
			get {
				return ucListTrmSrc.SelectedItem;
			}
			set
			{
				ucListTrmSrc.SelectedItem = value as TrmIF;
			}
		}

		[Browsable(false)]
		public TrmIF TgtSel
		{
			get {
				return ucListTrmTgt.SelectedItem;
			}
			set
			{
				ucListTrmTgt.SelectedItem = value as TrmIF;
			}
		}

		void hActRow()
		{
			using (updateControlEvent.getToken())
			{
				// A row of a different relation refills both lists; a row of the same relation
				// only moves the source list selection to the row's term.
				if (lastrel != rel)
				{
					FillListInputandSel(ucListTrmSrc, GridSelection);
					FillListInputandSel(ucListTrmTgt, null);
					lastrel = rel;
				}
				else
				{
					ucListTrmSrc.SelectedItem = ucGrid.SelectedItem;
				}
				ucListTrmSrc.Select();
			}
		}

		/// <summary>
		/// Relation of the last handled grid row, kept so hActRow can skip refilling the lists.
		/// </summary>
		RelIF lastrel;

		void FillTermProps()
		{
			// With nothing selected in the active list, the editor is cleared.
			ucProps.TermData = ActList.SelectedItem == null ? null : ActList.SelectedItem.data;
		}

		void FillListInput(ucListInputTrm ucl)
		{
			// Without cultures cul stays null and goes to TrmsByLng as is; without a relation the
			// list is empty. Terms are ordered by BelnerenTrmTxt(true).
			var cul = dsCuls == null
				? null
				: ucl == ucListTrmSrc ? dsCuls.Src : dsCuls.Tgt;
			var dst = rel == null ? new List<TrmIF>() : rel.TrmsByLng(cul).ToList();
			dst.Sort(new BelnerenTrmTxt(true));
			ucl.Items = dst;
			var n = dst.Count;
		}

		void FillListInputandSel(ucListInputTrm ucl, TrmIF t = null)
		{
			// Keeps t, or else the selection from before the refill; after the refill it is
			// reselected if still listed, otherwise the first item is. After deleting B with C
			// selected next, C stays selected.
			var n = t ?? ucl.SelectedItem;
			FillListInput(ucl);
			if (ucl.SelectedItem != n)
			{
				if (ucl.Items.Cast<object>().ToList().Contains(n))
				{
					ucl.SelectedItem = n;
				}
				else ucl.SelectFirst();
			}
		}

		public SessionIF Session_ { get { return gSess_(); } }

		public TermiCuls Culs { get { return gCuls_(); } }

		/// <summary>the terminology of TC: the edits go through it into its store</summary>
		TerminologyIF Termi { get { return Session_.Terminologies.Selected; } }

		[Browsable(false)]
		public override TCIF TC
		{ 
			get {
				return tc_;
			}
			set {
				tc_ = value ;
				// The property editor gets all selected cultures, or null when TC is null; the
				// grid is then reloaded.
				ucProps.Culs =(TC==null) ? null : Culs.selAll;
				hTermiChg();
			}
		}

		void hTermiChg()
		{
			using (updateControlEvent.getToken())
			{
				updateGridContent();
				// If no row is selected after reloading, the first filtered row is.
				if ((ucGrid.SelectedItem == null) && (ucGrid.ItemsFlt.Count > 0))
				{
					ucGrid.SelectedItem = ucGrid.ItemsFlt.First();
				}
			}
			ucGrid.Refresh();
		}

		public override void updateGridContentAndSel(TrmIF sel = null)
		{
			var oldsel = GridSelection;
			// Items are replaced while holding a token of tmActRow; trySelect then gets sel, the
			// previous selection and the first filtered item, in that order.
			using (ucGrid.tmActRow.getToken())
			{
				updateGridContent();
			}
			ucGrid.trySelect(sel, oldsel, ucGrid.ItemsFlt.FirstOrDefault());
			ucGrid.Refresh();
		}
		void updateGridContent()
		{
			// Lists TC's terms in the selected source cultures sorted by TermComparer, or nothing
			// when cultures or TC are missing.
			var dst =dsCuls == null || TC == null ? new List<TrmIF>() : TC.TrmsByCul(Culs.selSrcs).ToList();
			dst.Sort(new TermComparer());
			ucGrid.ItemsRaw = dst;
		}

		void hUpdFilter()
		{
			using (updateControlEvent.getToken())
			{
				// Applies the committed filter to the grid and leaves filter editing.
				ucGrid.updateFilter(ucFilter.filter);
				edit = TermEditActivity.NONE;
			}
		}

		void hChgFilter()
		{
			using (updateControlEvent.getToken())
			{
				edit = (ucFilter.Edited ? TermEditActivity.Filter : TermEditActivity.NONE);
			}
		}

		void updateControls()
		{
			Enabled = TC != null;
			bool a, b, c;
			// Any activity other than NONE disables the list buttons, count button, grid and
			// relation buttons; the property editor needs an active term and no filter editing;
			// update/reject need an activity other than NONE or Filter; the filter is usable only
			// under NONE or Filter.
			ucBtnsTrmSrc.Enabled = ucBtnsTrmTgt.Enabled = c = edit == TermEditActivity.NONE;
			btnCnt.Enabled = c;
			ucGrid.Enabled = a = b = c;
			ucBtnsRel.Enabled = a;
			ucListTrmSrc.Enabled = ucListTrmSrc.Count > 0 && edit == TermEditActivity.NONE;
			ucListTrmTgt.Enabled = ucListTrmTgt.Count > 0 && edit == TermEditActivity.NONE;
			ucProps.Enabled = edit != TermEditActivity.Filter && ActTerm != null;
			ucBtnsRel.BtnRem.Enabled = rel != null;
			ucBtnsPrp.Enabled = edit != TermEditActivity.Filter && edit != TermEditActivity.NONE;
			// Add buttons follow hasRel alone. A source term can be removed only while more than
			// one is listed, so at least one stays; a target term needs a selection.
			ucBtnsTrmSrc.BtnAdd.Enabled = ucBtnsTrmTgt.BtnAdd.Enabled = a = hasRel;
			ucBtnsTrmSrc.BtnRem.Enabled = edit == TermEditActivity.NONE && ucListTrmSrc.Count > 1;
			ucBtnsTrmTgt.BtnRem.Enabled = edit == TermEditActivity.NONE && ucListTrmTgt.hasSelectedItem;
			ucFilter.Enabled = (edit == TermEditActivity.NONE || edit == TermEditActivity.Filter);
		}

		public int CountShown { get { return ucGrid.ItemsFlt.Count; } }
		public int CountAll { get { return ucGrid.ItemsRaw.Count; } }
		public Font FontSrc { set { ucListTrmSrc.Font = value; } }
		public Font FontTgt { set { ucListTrmTgt.Font = value; } }

		public bool hasRel { get { return GridSelection != null;} }
		public bool hasSrc { get { return ucListTrmSrc.SelectedItem != null;} }
		public bool hasTgt { get { return ucListTrmTgt.SelectedItem != null;} }

		[Browsable(false)]
		public bool SrcAct { get; set; }

		/// <summary>
		/// SrcAct is set in hListEnter and picks which list counts as active.
		/// </summary>
		public ucListInputTrm ActList { get { return SrcAct ? ucListTrmSrc : ucListTrmTgt; } }
		public TrmIF ActTerm { get { return ActList.SelectedItem; } }

		public override TermEditActivity edit { get; protected set; }
	}
}
