/*
 * Two-tab chooser for a terminology: a searchable list of existing database names taken from the
 * DB factory, or a required file input. The two-factory constructor chains to the parameterless
 * one, which builds the list tab, runs the designer layout and adds the file tab. It then stores
 * both factories and fills the list. activeFac follows the active tab, and Valid asks that factory
 * whether the chosen Val exists.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Telvinia.Component;
using Telvinia.Data.Base;
using PJLControls;
using Telvinia.TE.Ops;

namespace Telvinia.UIForms.TE;

public partial class ucTermCre : ucTabbed {
	private const string tbx = "TBX";
	private const string dbp = "DB";
	private TabPage tbtbx => base[tbx];
	private TabPage tbdbp => base[dbp];
	private readonly List<string> dbs;
	private readonly ucListInputSearchString dblist;
	private readonly ucRequireFile fileInput;
	private readonly CreationFacIF<TerminologyIF> facDB;
	private readonly CreationFacIF<TerminologyIF> facTBX;
	public CreationFacIF<TerminologyIF> activeFac => useDB ? facDB : facTBX;
	public bool Valid() => activeFac.exists(Val);
	public ucTermCre(CreationFacIF<TerminologyIF> facDB, CreationFacIF<TerminologyIF> facTBX) : this() {
		this.facDB = facDB;
		this.facTBX = facTBX;
		// The same list instance is kept in dbs, so the visibility handler below checks the count
		// of what getExisting returned.
		dblist.ItemsAll = dbs = this.facDB.getExisting();
		setActivator(dbp, activatetb);
		// When there are no existing databases, showing the control switches it to the file tab.
		VisibleChanged += (o,e)=>{
			if (dbs.Count < 1)
				Show(tbx);
		};
	}
	private void activatetb() {
		ActiveControl = dblist;
		dblist.SetDefaultFocus();
	}
	public ucTermCre() {
		dblist = new ucListInputSearchString("NONE") {
			CloseOnDoubleClick = true,
		};
		add(dbp, dblist);
		InitializeComponent();
		fileInput = new ucRequireFile(true, FileExtEnum.TE_DBMS, "Termi:");
		add(tbx, fileInput);
	}
	public bool useDB => Active==dbp;
	public string ValFile => fileInput.Val;
	public string ValDB => dblist.SelectedItem;
	public string Val => useDB?ValDB:ValFile;
}
