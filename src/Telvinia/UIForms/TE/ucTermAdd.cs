/*
 * Two-tab picker for a terminology source: a searchable list of database names, or a required file
 * input. The list-taking constructor chains to the parameterless one, which builds both tabs. It
 * then fills the list from dbs and registers a focus activator for the DB tab. The active tab
 * decides what isOk checks and which value Val returns.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using Telvinia.Component;
using static System.Windows.Forms.Application;
using static System.Windows.Forms.MessageBoxButtons;
using static System.Windows.Forms.MessageBoxDefaultButton;
using static System.Windows.Forms.MessageBoxIcon;
using PJLControls;

namespace Telvinia.UIForms.TE;

public class ucTermAdd : ucTabbed {
	private const string tbx = "TBX";
	private const string dbp = "DB";
	private TabPage tbtbx => base[tbx];
	private TabPage tbdbp => base[dbp];
	private readonly List<string> dbs;
	private readonly ucListInputSearchString dblist;
	private readonly ucRequireFile fileInput;
	public ucTermAdd(List<string> dbs) : this() {
		this.dbs = dbs;
		dblist.ItemsAll = this.dbs;
		setActivator(dbp, activatetb);
		// Whenever visibility changes and no database names exist, the file tab is brought
		// forward, because the DB tab would offer nothing to pick.
		VisibleChanged += (o,e)=>{
			if (this.dbs.Count < 1)
				Show(tbx);
		};
	}
	private void activatetb() {
		ActiveControl = dblist;
		dblist.SetDefaultFocus();
	}
	public ucTermAdd() {
		dblist = new ucListInputSearchString("NONE") {
			CloseOnDoubleClick = true,
		};
		add(dbp, dblist);
		fileInput = new ucRequireFile(true, FileExtEnum.TE_DBMS, "Termi:", true);
		add(tbx, fileInput);
	}
	public bool useDB => Active==dbp;
	/// <summary>
	/// The DB tab needs a selected item; the file tab needs a file value that passes
	/// ValAsFileValid.
	/// </summary>
	public bool isOk => useDB ? dblist.SelectedItem!=null : fileInput.ValAsFileValid;
	public string ValFile => fileInput.Val;
	public string ValDB => dblist.SelectedItem;
	public string Val => useDB?ValDB:ValFile;
}
