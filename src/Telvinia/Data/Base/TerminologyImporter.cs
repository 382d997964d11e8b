/*
 * Merges imported terms into an existing term collection TC through callbacks supplied by the
 * caller. Each imported relation first triggers hRelReq with its ID. A term whose UID is already
 * in TC goes through impTrm, which calls hTrmUpd only if the term changed after the export date
 * and the import mode approves; a term with an unknown UID goes straight to hTrmAdd.
 */
using Telvinia.Component;
using Telvinia.Resources;
using System;
using System.Windows.Forms;

namespace Telvinia.Data.Base
{
	public class TerminologyImporter
	{
		private readonly Action<TrmIF> hTrmUpd;
		private readonly Action<TrmIF> hTrmAdd;
		private readonly Action<Guid> hRelReq;
		private readonly ImportModes importmode;
		private readonly DateTime exportdate;

		public TCIF TC { get; private set; }
		public TerminologyImporter(TCIF tc,  Action<TrmIF> hTrmImp, Action<TrmIF> hTrmAdd, Action<Guid> hRelReq,  ImportModes importmode, DateTime exportdate)
		{
			this.importmode = importmode;
			this.exportdate = exportdate;
			TC = tc;
			hTrmUpd = hTrmImp;
			this.hTrmAdd = hTrmAdd;
			this.hRelReq = hRelReq;
		}
		public void impTBX( TCIF import)
		{
			foreach (var eRelIf in import.Rels)
			{
				var relid = eRelIf.RelID;
				hRelReq(relid);
				foreach (var eTrmIf in eRelIf.Trms)
				{
					if (TC.ContainsTrmID(eTrmIf.UID))
						impTrm(eTrmIf);
					else
						hTrmAdd(eTrmIf);

				}
			}

		}
        public void impTBX(TBXbody import)
		{
			foreach (conceptEntry node_rel in import.Rows)
			{
				// node_rel.id must parse as a GUID, or the Guid constructor throws and the import
				// stops.
				var relid = new Guid(node_rel.id);
				hRelReq(relid);
				foreach (var t in node_rel.LangSecs)
					impLS(t,relid);

			}

		}
		public void impLS(langSec node_langset, Guid relid__)
		{
			foreach (var node_term in node_langset.Terms)
			{
				var t = node_term.toTrm(relid__, node_langset.cul);

				if (TC.ContainsTrmID(t.UID))
					impTrm(t);
				else
					hTrmAdd(t);
			}
		}
		public void impTrm(TrmIF xmlterm)
        {
			// The change-date check runs first, so a term unchanged since exportdate never reaches
			// doImportMT2 or a dialog.
			if (xmlterm.ChangeDate > exportdate && doImportMT2(TC.getTrm(xmlterm.UID), xmlterm))
				hTrmUpd(xmlterm);
        }

        /// <summary>
        /// The message is built lazily, so the localized text is formatted only when a dialog is
        /// actually shown.
        /// </summary>
        public bool doImportMT2(TrmIF trmDB, TrmIF trmXml)=> doImport2(trmDB, trmXml, () => string.Format(ExLngTxts.ExlngDefTxt("Terminology.ImportTermYesNo"), trmDB.Txt, trmDB.Typ, trmDB.Cul.Name, trmDB.Cat, trmDB.POS,
                  trmXml.Txt, trmXml.Typ, trmXml.Cul.Name, trmXml.Cat, trmXml.POS));

        /// <summary>
        /// For example, if the stored term was last changed before exportdate, Internal and Manual
        /// accept without asking. LastChanged accepts only a newer imported change date, External
        /// accepts every term, and Manual asks with a Yes/No box only when the stored term changed
        /// after exportdate.
        /// </summary>
        public bool doImport2(TrmIF dbterm, TrmIF xmlterm,Func<string>msg)
		{
			switch (importmode)
			{
				case ImportModes.External: return true;
				case ImportModes.Internal: return dbterm.ChangeDate <= exportdate;
				case ImportModes.LastChanged: return xmlterm.ChangeDate > dbterm.ChangeDate;
				case ImportModes.Manual: return dbterm.ChangeDate<=exportdate || MessageBox.Show(msg(), "",MessageBoxButtons.YesNo) == DialogResult.Yes;
				default: throw null;
			}
		}
	}

}
