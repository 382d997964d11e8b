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
	private readonly ucTextChkInput        ucTextInput2;
	private readonly ucWrapPanel pnl;
	private readonly ucTextChkInput        ucTextInput1;
	private bool susp;

	public          ucTermFilter() : this (null)             { }
	public ucTermFilter(FilterTermiData? data) : base(true) {
		ucTextInput1 = new ucTextChkInput("SuchText");
		ucTextInput1.evChg += onCommit;
		ucTextInput2 = new ucTextChkInput("Kategorie");
		ucTextInput2.evChg += onCommit;
		ucCheckFlagsTermType1        = new ucCheckFlagsTermType();
		ucCheckFlagsTermType1.evChg += onCommit;
		ucCheckFlagsPOS1             = new ucCheckFlagsPOS();
		ucCheckFlagsPOS1.evChg      += onCommit;
		pnl = new ucWrapPanel(false, ucTextInput1, ucTextInput2);
		lo.Fill(pnl, new Size(1200, 161), ucCheckFlagsTermType1, ucCheckFlagsPOS1, pnl);
		Data = data ?? new FilterTermiData();
		updateControls();
	}

	public event Action? evCommit;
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
		get => (ucTextInput1.ValueT ?? "").Trim();
		set => ucTextInput1.ValueT = value;
	}

	[Browsable(false)]
	public bool TxtSns {
		get => ucTextInput1.ValueB;
		set => ucTextInput1.ValueB = value;
	}
	[Browsable(false)]
	public string SearchTxtCat {
		get => (ucTextInput2.ValueT ?? "").Trim();
		set => ucTextInput2.ValueT = value;
	}

	[Browsable(false)]
	public bool CatSns {
		get => ucTextInput2.ValueB;
		set => ucTextInput2.ValueB = value;
	}

	public bool Edited => Prev!=Data;
}
