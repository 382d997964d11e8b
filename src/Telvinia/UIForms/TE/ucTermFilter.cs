/*
 * Filter panel for terms. It holds two text inputs with a check option each (search text and
 * category) and the term-type and part-of-speech flag sets, all laid out in one fill layout. Each
 * child change routes to onCommit, which raises evCommit unless susp is set. The Data getter packs
 * the current control values into a FilterTermiData. The Data setter writes the search text, shown
 * types and shown POSs into the controls with susp on, so no commit fires. filter wraps Data in a
 * FilterTermi, Prev holds the last assigned or committed data, and Edited compares Prev with the
 * current Data.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Telvinia.Component;
using Telvinia.Data.Base;
using PJLControls;

namespace Telvinia.UIForms.TE;

public class ucTermFilter : ucFillPanel {
	private readonly ucCheckFlagsTermType ucCheckFlagsTermType1;

	private readonly ucCheckFlagsPOS       ucCheckFlagsPOS1;
	private readonly ucTextChkInput        ucTxtCat;
	private readonly ucWrapPanel pnl;
	private readonly ucTextChkInput        ucTxtTrm;
	private bool susp;

	/// <summary>
	/// Parameterless construction starts from a new default FilterTermiData.
	/// </summary>
	public          ucTermFilter() : this (null)             { }
	public ucTermFilter(FilterTermiData? data) : base(true) {
		ucTxtTrm = new ucTextChkInput("SuchText");
		ucTxtTrm.evChg += onCommit;
		ucTxtCat = new ucTextChkInput("Kategorie");
		ucTxtCat.evChg += onCommit;
		ucCheckFlagsTermType1        = new ucCheckFlagsTermType();
		ucCheckFlagsTermType1.evChg += onCommit;
		ucCheckFlagsPOS1             = new ucCheckFlagsPOS();
		ucCheckFlagsPOS1.evChg      += onCommit;
		pnl = new ucWrapPanel(false, ucTxtTrm, ucTxtCat);
		lo.Fill(pnl, new Size(1200, 161), ucCheckFlagsTermType1, ucCheckFlagsPOS1, pnl);
		// Assigning Data here also sets Prev to the starting data.
		Data = data ?? new FilterTermiData();
		updateControls();
	}

	public event Action? evCommit;
	/// <summary>
	/// Returns early while Data is being assigned, so pushing values into the children does not
	/// raise evCommit once per control.
	/// </summary>
	protected void                                      onCommit() {
		if (susp)
			return;
		evCommit?.Invoke();
	}

	public event Action? evChg;
	protected void                                      onChg() => evChg?.Invoke();

	[Browsable(false)]
	public event Action? evEditedChg;
	protected void                                     onEditChg() {
		if (susp)
			return;
		evEditedChg?.Invoke();
	}

	[Browsable(false)]
	public FilterTermiData? Prev { get; private set; }

	[Browsable(false)]
	public Telvinia.Data.Base.FilterTermi? filter => new Telvinia.Data.Base.FilterTermi(Data);

	/// <summary>
	/// Records the current control values as Prev before raising evCommit, so Edited compares
	/// against what was just committed.
	/// </summary>
	public void Commit() {
		Prev = Data;
		updateControls();
		onCommit();
	}

	[Browsable(false)]
	public FilterTermiData Data {
		get => new(SearchTxtTrm, TxtSns, SearchTxtCat, CatSns, ShownTypes, ShownPOSs);
		set {
			susp             = true;
			Prev             = value;
			SearchTxtTrm      = value.Txt       ;
			ShownTypes    = value.ShownTyps ;
			ShownPOSs    = value.ShownPOSs ;
			susp             = false;
			updateControls();
		}
	}

	private void updateControls() {
	}

	[Browsable(false)]
	public TermType ShownTypes {
		get => ucCheckFlagsTermType1.Val;
		set => ucCheckFlagsTermType1.Val = value;
	}

	[Browsable(false)]
	public PartOfSpeech ShownPOSs {
		get => ucCheckFlagsPOS1.Val;
		set => ucCheckFlagsPOS1.Val = value;
	}

	[Browsable(false)]
	public string SearchTxtTrm {
		// A null input reads as empty, and surrounding whitespace is trimmed; for example, "  foo
		// " gives "foo".
		get => (ucTxtTrm.ValueT ?? "").Trim();
		set => ucTxtTrm.ValueT = value;
	}

	[Browsable(false)]
	public bool TxtSns {
		get => ucTxtTrm.ValueB;
		set => ucTxtTrm.ValueB = value;
	}
	[Browsable(false)]
	public string SearchTxtCat {
		get => (ucTxtCat.ValueT ?? "").Trim();
		set => ucTxtCat.ValueT = value;
	}

	[Browsable(false)]
	public bool CatSns {
		get => ucTxtCat.ValueB;
		set => ucTxtCat.ValueB = value;
	}

	public bool Edited => Prev!=Data;
}
