/*
 * Property editors for a single term. The abstract base builds inputs for type, text, culture,
 * category, part of speech and description. When showAuthor is true it also builds disabled author
 * and date fields. It wires each input's change event to hChildEdit. Subclasses implement
 * hChildEdit to compare the loaded term with one rebuilt from the inputs, set Edited and raise
 * evEdited. TermData setters load a term with susp on, so the input events they trigger are
 * ignored, and then reset Edited to false.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Telvinia.Component;
using Telvinia.Data.Base;
using PJLControls;

namespace Telvinia.UIForms.TE;

public abstract class ucTermPropBase : ucPanel {
	private static readonly TrmData TrmDatDef = new(Cul.InvariantCulture);

	private bool       chg_;
	protected bool susp = false;
	/// <summary>
	/// Runs on every child input change; both implementations return at once while susp is set.
	/// </summary>
	protected abstract void hChildEdit();
	public ucTermPropBase(bool showAuthor) : base(new LOFacLinWrap(), false) {
		ucTxtCat  = new ucTextInput("Kategorie");
		ucTxtTxt  = new ucTextInput("Text");
		ucBRABEVIOTyp  = new ucBRABEVIOInputTermType();
		ucBRABEVIOCul  = new ucBRABEVIOInputCul();
		ucBRABEVIOPos  = new ucBRABEVIOInputPOS();
		ucTxtCom  = new ucTextInput("Beschreibung");
		 // The author and date inputs exist only with showAuthor; otherwise those properties stay
		 // null, and only the Ex editor, which passes true, reads them.
		 if (showAuthor) {
			ucCreateUser  = new ucTextInput("Erstellung Author") {
				Enabled = false
			};
			ucCreateDate  = new ucDateInput("Erstellung Datum") {
				Enabled = false
			};
			ucChangeUser  = new ucTextInput("Aenderung Author") {
				Enabled = false
			};
			ucChangeDate  = new ucDateInput("Aenderung Datum") {
				Enabled = false
			};
		}
		ucBRABEVIOTyp.evEdit       += hChildEdit;
		ucTxtTxt.evValChg     += hChildEdit;
		ucBRABEVIOCul. evEdit       += hChildEdit;
		ucTxtCat. evValChg    += hChildEdit;
		ucBRABEVIOPos. evEdit      += hChildEdit;
		ucTxtCom. evEditedChg += hChildEdit;

		// Culture can't be edited by the user here; it is set through Cul, Culs or the Ex editor's
		// TermData.
		ucBRABEVIOCul.Enabled = false;
		if (showAuthor) {
			lo.Wrap(ucBRABEVIOTyp,ucTxtTxt,ucBRABEVIOCul,ucTxtCat,ucBRABEVIOPos,ucTxtCom ,ucCreateUser,ucCreateDate,ucChangeUser, ucChangeDate );}
		else {
			lo.Wrap(ucBRABEVIOTyp,ucTxtTxt,ucBRABEVIOCul,ucTxtCat,ucBRABEVIOPos,ucTxtCom );
		}
		lo.layout();
	}

	public ucBRABEVIOInputCul        ucBRABEVIOCul { get; }
	public ucBRABEVIOInputTermType        ucBRABEVIOTyp     { get; private set; }
	public ucBRABEVIOInputPOS        ucBRABEVIOPos  { get; }
	public ucDateInput                 ucChangeDate   { get; }
	public ucDateInput                 ucCreateDate   { get; }
	public ucTextInput ucTxtCom { get; }
	public ucTextInput ucTxtCat { get; }
	public ucTextInput ucTxtTxt { get; }
	public ucTextInput ucChangeUser { get; }
	public ucTextInput ucCreateUser { get; }

	[Browsable(false)]
	public bool Edited {
		get => chg_;
		// Changes are dropped while susp is set, and evEditedChg fires only when the flag really
		// flips; for example, true to false after a new term is loaded.
		set {
			if (chg_ == value)
				return;
			if (susp)
				return;
			chg_  = value;
			onEditChg();
		}
	}

	[Browsable(false)]
	public event Action? evEdited;
	protected void onEdit() => evEdited?.Invoke();

	[Browsable(false)]
	public event Action? evEditedChg;

	protected void onEditChg() => evEditedChg?.Invoke();
	/// <summary>
	/// Selection is made under susp, so setting a culture in code does not mark the term edited.
	/// </summary>
	[Browsable(false)]
	public Cul? Cul { get => ucBRABEVIOCul.SelectedItem;  set { susp = true; ucBRABEVIOCul.SelectedItem = value;  susp = false; } }

	/// <summary>
	/// Assigning the same list reference does nothing; a new list clears the selector and loads its
	/// items under susp.
	/// </summary>
	[Browsable(false)]
	public List<Cul>? Culs {
		get => cp_;
		set {
			if (Culs == value) return;
			susp = true;
			ucBRABEVIOCul.Clear();
			ucBRABEVIOCul.ItemsRaw = cp_ = value;
			susp = false;
		}
	} List<Cul>? cp_;

	/// <summary>
	/// Valid requires exIsNullOrWS to be false for the text input's value.
	/// </summary>
	public override bool Valid => !ucTxtTxt.Val.exIsNullOrWS();
}

/// <summary>
/// Editor without author fields; TermData keeps the loaded term's priority, or 50 when none is
/// loaded.
/// </summary>
public class ucTermPropEditor : ucTermPropBase {
	public ucTermPropEditor() : base(false) { }
	[Browsable(false)]
	public TrmData TermData {
		get =>  new(ucBRABEVIOTyp.SelectedItem, ucBRABEVIOPos.SelectedItem, ucBRABEVIOCul.SelectedItem, ucTxtTxt.Val, 
			ucTxtCat.Val, ucTxtCom.Val, trm_?.Pri ?? 50);
		// Null shows defaults (Term type, Unspecified part of speech, empty texts) and disables
		// the inputs; assigning the same reference again is a no-op.
		set {
			if (trm_ == value) return;
			susp             = true;
			trm_             =  value;
			ucBRABEVIOTyp.SelectedItem = value==null?TermType.Term:trm_.Typ;
			ucTxtTxt. Val         = value == null ? null       :trm_.Txt; 
			ucTxtCat. Val         = value == null ? null       :trm_.Cat;
			ucBRABEVIOPos.SelectedItem = value==null?PartOfSpeech.Unspecified:trm_.POS;
			ucTxtCom. Val         = value == null ? null       :trm_.Dsc;
			ucBRABEVIOTyp. Enabled		= ucTxtTxt.  Enabled = ucTxtCat. Enabled = ucBRABEVIOPos.Enabled = ucTxtCom. Enabled = (trm_!=null);
			susp             = false;
			Edited           = false;
		}
	} TrmData trm_;
	protected override void hChildEdit() {
		if (susp) return;
		// Compares with BelnerenTrmDat.I; for example, typing one character into Text makes the
		// rebuilt data differ, so Edited becomes true.
		Edited = !BelnerenTrmDat.I.Equals(trm_, TermData);
		onEdit();
	}
}
/// <summary>
/// Editor with author and date fields, which compares terms with BelnerenTrmDatEx.AuthNop.
/// </summary>
public class ucTermPropEditorEx : ucTermPropBase {
	public ucTermPropEditorEx() : base(true) { }
	protected override void hChildEdit() {
		if (susp) return;
		Edited = !BelnerenTrmDatEx.AuthNop.Equals(trm_, TermData);
		onEdit();
	}
	[Browsable(false)]
	public TrmDataEx TermData {
		get {
			return new TrmDataEx(ucBRABEVIOTyp.SelectedItem, ucTxtTxt.Val, ucChangeDate.Val,ucChangeUser.Val,ucCreateDate.Val,ucCreateUser.Val, ucBRABEVIOCul.SelectedItem, ucTxtCat.Val, ucBRABEVIOPos.SelectedItem, ucTxtCom.Val);
		}
		set {
			if (trm_ == value) return;
			susp             = true;
			trm_             =  value;
			ucBRABEVIOTyp.SelectedItem = value==null?TermType.Term:trm_.Typ;
			ucTxtTxt. Val         = value == null ? null       :trm_.Txt; 
			ucTxtCat. Val         = value == null ? null       :trm_.Cat;
			ucBRABEVIOPos.SelectedItem = value==null?PartOfSpeech.Unspecified:trm_.POS;
			ucTxtCom. Val         = value == null ? null       :trm_.Dsc;
			ucBRABEVIOCul.SelectedItem = value==null?null:trm_.Cul;
			// With no term loaded, both date inputs show max as a placeholder.
			ucChangeDate.   Val          = value == null ? max         :trm_.ChangeDate;
			ucCreateDate.   Val          = value == null ? max         :trm_.CreateDate; ;
			ucChangeUser.   Val          = value == null ? null       :trm_.ChangeUser; ;
			ucCreateUser.   Val          = value == null ? null       :trm_.CreateUser;
			ucBRABEVIOTyp. Enabled		= ucTxtTxt.  Enabled = ucTxtCat. Enabled = ucBRABEVIOPos.Enabled = ucTxtCom. Enabled = (trm_!=null);
			susp             = false;
			Edited           = false;
		}
	} TrmDataEx trm_;
	private static readonly DateTime max = new(2099,1,1);
}
