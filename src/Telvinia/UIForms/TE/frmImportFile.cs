/*
 * Collects files to import, runs one background ImportFileHandler per file, and keeps the file
 * list (LVDS), the culture grid (dgvDSCuls) and the source and target boxes in step. Files come
 * from the file dialog or a recursive folder scan. Each file is checked for exclusive access, and
 * its worker's fail, success and update callbacks remove or fill the list entry and rebuild the
 * language choices. When the data source already has more than one culture, the language and
 * compression controls are locked and earlier imported files are listed for restore and export.
 * The OK handler checks every new file's culture state before the dialog may close.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Resources;
using Telvinia.TE.DataSource;
using Telvinia.UIForms;
using Telvinia.TE.LicenseCheck;
using Telvinia.TE.Ops;
namespace Telvinia.UIForms.TE {
	public partial class frmImportFile:Form {
		public Cul RefCul => Session_.getDSDB().ReferenceCulture;

		public SessionIF Session_ {get;}

		/// <summary>
		/// A negative cnt, which is the default, takes the count from culs, or 0 for null; null
		/// also clears the grid.
		/// </summary>
		void SetCuls(CulEntryColl culs,int cnt= int.MinValue){
			CurCuls=culs;
			CulCnt=cnt<0?(culs==null?0:culs.Count):cnt;
			if(culs==null) {dgvDSCuls.Clear();}
		}
		/// <summary>
		/// When true, the language choices come from the existing data source and are locked.
		/// </summary>
		public bool hasDSCul => Session_.DS.CulCol.Count>1;

		public int CulCnt {get {return dgvDSCuls.CulCnt;} set {dgvDSCuls.CulCnt=value;}}
		public bool CulRO {get {return dgvDSCuls.CulRO;} set {dgvDSCuls.CulRO=value;}}

		public CulEntryColl CurCuls {get;private set;}

		public frmImportFile(SessionIF session){
			Session_=session;
			InitializeComponent();
			Telvinia.Resources.ExLngTxts.LocalizeControl(this);
			cbxSourceLanguage.DisplayMember="DisplayName";
			(cbxSourceLanguage.Enabled,cbxTargetLanguage.Enabled,chkCompression.Enabled,chkCompressAmbiguous.Enabled)=(!hasDSCul,!hasDSCul,!hasDSCul,!hasDSCul);
			// With no existing cultures there is nothing to restore or export, so those buttons
			// start off and compression starts on.
			if(!hasDSCul) {
				chkCompression.Checked=true;
				chkCaseSensitive.Enabled=true;
				(btnExport.Enabled,btnRestoreExportAll.Enabled)=(false,false);
			}else{
				chkCompression.Checked=Session_.getDSDB().ReferenceCulture!=null;
				cbxSourceLanguage.DataSource=RefCul.exToArray();
				cbxTargetLanguage.DataSource=Session_.DS.EffTgtCul.exToArray();
				foreach(ImportedFileInfo ifi in Session_.DS.ImportedFiles) {
					LVDS.Add(LVDS.CreateLVIOld(Path.GetFileName(ifi.FileName),ifi));
				}
			}
			// The handlers are attached only after the DataSource assignments above, so filling
			// the boxes here does not run hSrcChg or hTgtChg.
			LVDS.evSelChg+=hLVSelChg;
			LVDS.CulsG += ()=>SelCuls;
			cbxSourceLanguage.SelectedIndexChanged+=hSrcChg;
			cbxTargetLanguage.SelectedIndexChanged+=hTgtChg;
			updBtnResAll();
			updRemAll();
			updOK();
			updSel();

			// The grid calls back through these delegates, reading the selection and the current
			// cultures only when it needs them.
			dgvDSCuls.UpdateCultures=UpdateCultures;
			dgvDSCuls.updIcon=LVDS.UpdIcon;
			dgvDSCuls.lstFilesG=()=>LVDS.SelInds;
			dgvDSCuls.CurCulsG=()=>CurCuls;
		}
		public List<DSFileIF> NewDataSourcesAll => LVDS.NewDataSourcesAll;

		public bool useExpAllCuls => chkExpAllCuls.Checked;
		public bool CaseSensitive => chkCaseSensitive.Checked;
		public bool KeepNumbers => chkKeepNumbers.Checked;
		public bool UseCompression => chkCompression.Checked;
		public bool CompressAbiguos => chkCompressAmbiguous.Checked;

		public OptsImpFile Opts => new OptsImpFile(CompressAbiguos,CaseSensitive,UseCompression,KeepNumbers);

		/// <summary>
		/// Keeps source and target distinct: with items [en, de], source en, and target set to en,
		/// the source moves to de. Setting SelSrc fires hSrcChg, which then finds them different.
		/// If the list has no other item, both stay equal.
		/// </summary>
		void hTgtChg(object sender,EventArgs e) {
			if(SelSrc==null){return;}
			if(SelSrc.Equals(SelTgt)) {
				foreach(Cul c in cbxSourceLanguage.Items) {
					if(!c.Equals(SelSrc)) {
						SelSrc=c;
						break;
					}
				}
			}
			LVDS.UpdIcons();
		}

		void hSrcChg(object sender,EventArgs e) {
			if(SelTgt==null){return;}
			if(SelTgt.Equals(SelSrc)) {
				foreach(Cul c in cbxTargetLanguage.Items) {
					if(!c.Equals(SelTgt)) {
						SelTgt=c;
						break;
					}
				}
			}
			LVDS.UpdIcons();
		}

		void updBtnResAll() {
			// Needs earlier imported files, existing cultures and a data source that can export;
			// btnExport follows the same condition.
			btnRestoreExportAll.Enabled=btnRestoreAll.Enabled=LVDS.OldFileNamesAll.Count>0&&hasDSCul&&Session_.DS.CanExport;
			btnExport.Enabled=btnRestoreExportAll.Enabled;
		}

		void updRemAll() {
			btnRemFileAll.Enabled=LVDS.HasNew||LVDS.AnyCalculating;
		}

		void updOK() {
			btnOK.Enabled=LVDS.HasNew||LVDS.AnyCalculating;
		}

		void updSel() {
			btnRemFileSel.Enabled=LVDS.Selection.Any(p => p.NewLoaded);
			btnRestoreSel.Enabled=btnRestoreExportSel.Enabled=LVDS.Selection.Any(p => p.Old);
		}

		public void CloseAll() {
			foreach(var dsi in LVDS.NewDataSourcesAll) {
				dsi.Close();
			}
		}

		public bool HasNew=>LVDS.HasNew;

		public Cul SelTgt {
			get {
				return (Cul)cbxTargetLanguage.SelectedItem;
			}
			set {
				cbxTargetLanguage.SelectedItem=value;
			}
		}

		public Cul SelSrc {
			get {
				return (Cul)cbxSourceLanguage.SelectedItem;
			}
			set {
				cbxSourceLanguage.SelectedItem=value;
			}
		}
		
		public CulPair SelCuls => new CulPair(SelSrc,SelTgt);

		/// <summary>
		/// The grid shows nothing, one file's cultures, or a merge of several files' cultures.
		/// </summary>
		void hLVSelChg(ListViewItem e) {
			updSel();
			if(LVDS.SelCnt==0) { // nothing selected
				SetCuls(null);
				return;
			}else if(LVDS.SelCnt==1) { //only one selected
				dgvDSCuls.MultiSelect=false;
				int ind=LVDS.FirstInd;
				// A file that is still pending returns before the grid is touched.
				if(LVDS[ind].NewPending){return;}
				if(LVDS[ind].NewLoaded) {
					// A loaded file is editable only once its worker, held in Tag, is idle.
					if((e.Tag!=null)&&!((BGW)e.Tag).IsBusy) {
						SetCuls(LVDS[ind].DS.CulCol);
						CulRO=false;
					}else{
						SetCuls(null); //avoid that it can be changed while it will definately be changed again later
						btnRemFileSel.Enabled=false;
					}
				} else if(LVDS[ind].Old) {
					SetCuls(LVDS[ind].IFI.Cultures);
					CulRO=true;
				}
				return;
			}
			// Merges import cultures across the selection. Invariant entries are always added; any
			// other internal culture is added once, so the first file's effective culture wins.
			// Example: A {en→en-US}, B {en→en-GB, fr} gives {en→en-US, fr}. Any old file abandons
			// the merge and gives null.
			var newcult=new CulEntryColl();
			foreach(var ind in LVDS.SelInds) {
				if(LVDS[ind].Old) {
					newcult=null;
					break;
				}
				foreach(var ce in LVDS[ind].DS.CulCol.getCulsForImport()) {
					if(ce.Int.Equals(Cul.InvariantCulture)||!newcult.HasIntCul(ce.Int)) {
						newcult.AddInternalCulture(ce.Int,ce.IntCulStr).SetEff(ce.Eff);
					}
				}
			}
			dgvDSCuls.MultiSelect=newcult!=null;
			SetCuls(newcult);
		}
		void hChkCompr(object sender,EventArgs e) {
			// Case sensitivity depends on compression; the ambiguous option also needs the data
			// source to have no existing cultures.
			chkCaseSensitive.Enabled=chkCompression.Checked;
			chkCompressAmbiguous.Enabled=!hasDSCul&&chkCompression.Checked;
		}

		internal void UpdateCultures() {
			UpdateCultures(int.MinValue);
		}

		/// <summary>
		/// Returns each distinct non-neutral effective culture of the loaded new files, in the
		/// order first seen.
		/// </summary>
		List<Cul> getAllCuls() {
			var ret = new List<Cul>();
			foreach(var ds in LVDS.NewDataSourcesAllLoaded) {
				foreach(var c in ds.CulCol.getCulsForImport()){
					if(!ret.Contains(c.Eff)&&!c.Eff.IsNeutralCulture){ret.Add(c.Eff);}
				}
			}
			return ret;
		}

		/// <summary>
		/// Returns at once when the boxes are locked. A negative iconRow skips the icon refresh.
		/// </summary>
		internal void UpdateCultures(int iconRow) {
			if(!cbxSourceLanguage.Enabled) {return ;}
			Cul oldSrc=SelSrc,oldTgt=SelTgt;
			cbxSourceLanguage.DataSource=null;
			cbxTargetLanguage.DataSource=null;
			List<Cul> allCuls = getAllCuls();
			// A separate list copy, because two boxes bound to the same list object share one
			// selection position.
			List<Cul> tgts = new List<Cul>(allCuls);
			
			cbxSourceLanguage.DataSource=allCuls;
			cbxTargetLanguage.DataSource=tgts;
			// The old source is kept if still offered, otherwise the first entry is chosen. The
			// old target is kept only if still offered.
			if(allCuls.Contains(oldSrc)) {
				SelSrc=oldSrc;
			}else if(allCuls.Count>0) {
				cbxSourceLanguage.SelectedIndex=0;
			}
			if(tgts.Contains(oldTgt)) {
				SelTgt=oldTgt;
			}
			if(iconRow<0) {return;}
			LVDS.UpdIcon(iconRow);
		}

		/// <summary>
		/// Null when "expand all" is checked; otherwise the data source's effective target
		/// cultures.
		/// </summary>
		List<Cul> tgtCuls => useExpAllCuls?null:Session_.getDSDB().EffTgtCul.exToList();

		/// <summary>
		/// btnOK carries DialogResult.OK, so the dialog closes unless a check resets it to None. A
		/// missing or duplicate language stops at the first such file. Upgraded or neutral
		/// languages only ask for confirmation.
		/// </summary>
		void hcOK(object sender,EventArgs e) {
			if(LVDS.Empty) {return;}//note, OK button should only be enabled if non empty, but still...
			bool hasMissing=false;
			foreach(var dsi in LVDS.NewDataSourcesAll) {
				var (_,neutr,up,miss,dup) = EXDSIF.getDSCulState(dsi,SelCuls);
				if(miss) {
					ExTEMessageBoxIF.ActiveUIFB.ShowError("frmImportFile.NeutralLanguage");
					DialogResult=DialogResult.None;
					return;
				}else if(dup) {
					ExTEMessageBoxIF.ActiveUIFB.ShowError("frmImportFile.DuplicateLanguage");
					DialogResult=DialogResult.None;
					return;
				}
				hasMissing|=up|neutr;
			}
			if(hasMissing && !ExTEMessageBoxIF.ActiveUIFB.ShowYesNo("frmImportFile.TitleMissingLanguage","frmImportFile.MissingLanguage")) {
				DialogResult=DialogResult.None;
				return;
			}
		}
		
		void hcResExpSel(object sender,EventArgs e) {
			ActionsDSTrn.RestoreExport(Session_,tgtCuls,LVDS.OldFileNamesSel,PrgSinkDummy.I);
		}

		void hcResExpAll(object sender,EventArgs e) {
		ActionsDSTrn.RestoreExportAll(Session_,tgtCuls,PrgSinkDummy.I);
		}

		void hcResSel(object sender,EventArgs e) {
			ActionsDSTrn.RestoreFilesDialog(Session_,LVDS.OldFileNamesSel);
		}

		void hcResAll(object sender,EventArgs e) {
			ActionsDSTrn.RestoreFilesDialog(Session_,LVDS.OldFileNamesAll);
		}

		void hcExport(object sender,EventArgs e) {
		ActionsDSTrn.ExportFiles(Session_,tgtCuls,PrgSinkDummy.I);
		}

		/// <summary>
		/// Only new entries are removed; earlier imported entries stay.
		/// </summary>
		void hcRemFileAll(object sender,EventArgs e) {
			var inds=new List<int>();
			for(int i=0;i<LVDS.Count;i++){
				if(LVDS[i].New){inds.Add(i);}
			}
			remove(inds);
		}
		void hcRemFileSel(object sender,EventArgs e) {
			remove(LVDS.SelInds);
		}

		void remove(List<int> inds) {
			LVDS.Rem(inds);
			UpdateCultures();
			updRemAll();
			updOK();
		}

		void hcAddFile(object sender,EventArgs e) {
			import(ExFileDialog.I.ShowOpenMulti(Session_));
		}
		
		/// <summary>
		/// Scans the chosen folder and all its subfolders with every licensed filter. A Windows
		/// pattern such as "*.xls" also matches "a.xlsx"; comparing the text after the last dot
		/// ("xlsx" vs "xls") drops such files.
		/// </summary>
		void hcAddDir(object sender,EventArgs e) {
			var dir=ExFolderDialog.I.ShowFld(Session_);
			if(dir==null) {return;} 
			List<string> files=new List<string>();
			var dirs=new List<DirectoryInfo>();
			var di=new DirectoryInfo(dir);
			dirs.Add(di);
			dirs.AddRange(di.GetDirectories("*",SearchOption.AllDirectories));
			
			
			foreach(var subdir in dirs){
				foreach(var filter in ValidateLicense.GetLicensedFilters()){
					foreach(var fi in subdir.GetFiles(filter)){
						var ext=Path.GetExtension(fi.Name).TrimStart('.');
						var lftrext=filter.Split('.').Last();
						if(!string.Equals(ext,lftrext,StringComparison.OrdinalIgnoreCase)){continue;}
						files.Add(fi.FullName);
					}
				}
			}
			import(files);
		}

		/// <summary>
		/// A file that another process holds is reported and skipped; each other file starts its
		/// own worker.
		/// </summary>
		void import(IEnumerable<string> files) {
			if(files==null||files.Count()<1) {return;}
			foreach(var file in files) {
				if(!ExIO.CheckExclusive(file,out var excInfo)) {
					ExTEMessageBoxIF.ActiveUIFB.ShowError("error.OpenFile",file,excInfo);
					continue;
				}
				import(file);
			}
			updRemAll();
			updOK();
		}

		/// <summary>
		/// Takes the same lock as import, so removing an entry cannot interleave with adding one.
		/// </summary>
		void hFail(LVIDS item,DSIF ds) {
			lock(this) {
				ds?.Close();
				ds?.Dispose();
				LVDS.RemLI(item);
			}
		}

		/// <summary>
		/// Fills the type and text count columns, then stores the source and rebuilds the language
		/// choices with this row's index.
		/// </summary>
		void hSucc(LVIDS item,DSFileIF ds) {
			if(ds!=null) {
				item.SubItems[1].Text=$"{ds.ApplicationType.toNameFull()} ({ds.FileType})";
				item.SubItems[2].Text=item.TextCount.ToString();
			}
			LVDS.SetDS(item.Index,ds);
			LVDS.UpdIcon(item.Index);
			UpdateCultures(item.Index);
		}

		void hUpd(LVIDS item) {
			LVDS.UpdLI(item);
		}

		/// <summary>
		/// The index is read through a delegate because the row can move as others are removed. The
		/// worker is stored in Tag for hLVSelChg and starts only after the row is added.
		/// </summary>
		void import(String fn) {
			var lvi=LVDS.CreateLVINew(Path.GetFileName(fn));
			var tsk=new ImportFileHandler(lvi,fn,()=>lvi.Index,LVDS.hPrg,hFail,hSucc,hUpd);
			lvi.Tag=tsk;
			lock(this){LVDS.Add(lvi);}
			tsk.RunWorkerAsync();
		}
	}
}
