/*
 * Base for a terminology store that keeps an in-memory term collection (TC) in step with a backing
 * store, which subclasses implement through the abstract methods ending in an underscore. Open
 * must run first to build the culture sets, and SwitchCul then loads TC for a chosen culture pair;
 * most other members use TC without checking it. Adds, updates and deletes write to the backing
 * store first and then to TC. Deleting a relation cascades to its terms, and the imports feed data
 * through these same paths.
 */
using System;
using System.Linq;
using System.Xml;
using System.Collections.Generic;
using System.Data;
using Telvinia.Component;
using Telvinia.Resources;

namespace Telvinia.Data.Base
{
	public abstract class TerminologyBase : IDisposable, TerminologyIF
	{
		public event EventHandler DataChanged;
		protected virtual void OnDataChanged() {	                    
			DataChanged?.Invoke(this, EventArgs.Empty);
        }
		
		public event DataSourceWarningHandler DataSourceWarning;
		protected virtual void OnDataSourceWarning(string textid, params object[] args) {	                    
			DataSourceWarning?.Invoke(ExString.exFmt(ExLngTxts.ExlngDefTxt(textid), args));
        }
		
		public abstract int VersionCurrent { get; }                  		
		
		protected abstract TCIF GetTermColl(bool useChkCul, PrgSinkIF ps);
		protected abstract bool Open2(out Cul tecSrc, out List<Cul> src, out List<Cul> tgt, PrgSinkIF ps);
		public override string ToString() { return Description; }
		public bool Equals(TerminologyIF other) { return NameFull.Equals(other.NameFull); }
		
		protected abstract void deltrmsByRelID(Guid rid);
		protected abstract void delRelSrc_(Guid rid) ;
		protected abstract void addRelSrc_(RelIF rel) ;
		protected abstract void updTrmSrc_(Guid rid, Guid tid, TrmDataEx td) ;
		protected abstract void delTrmSrc_(TrmIF trm) ;
		protected abstract void addTrmSrc_(TrmIF trm) ;
		
		public abstract void ImportTrm(PrgSinkIF ps, XmlNode import, ImportModes importmode);

		public TerminologyBase(string shrt, string full, string desc, DictionaryType dt, string user, int latest)
		{
			VersionLatest = latest;
			NameShrt = shrt;
			NameFull = full;
			Username = user;
			Description = desc;
			Type = dt;
		}
		
		public string Username { get; private set; }
		public string NameFull { get; private set; }
		public string NameShrt { get; protected set; }
		public DictionaryType Type { get; private set; }
		public string Description { get; private set; }
		public bool HasChanged { get; set; }
		public int VersionLatest { get; private set; }
		public virtual void Clear() {
			// Copies the relations first, since each DelRel changes TC while the loop runs.
			foreach (var t in new List<RelIF>(TC.Rels)) {
				DelRel(t);
			}
		}
		public virtual void Reload(bool useChkCul, PrgSinkIF ps) {
			throw new NotSupportedException();
		}
		
		public List<string> getTrmSrcs() {
			return TC.TrmsByCul(Culs.selSrcs).Select(p=>p.Txt).ToList();
		}
		
		public TCIF TC { get; private set; }
		public TermiCuls Culs { get; private set; }
		/// <summary>
		/// On failure the culture lists passed on are null, which TermiCuls turns into empty lists;
		/// TC is not loaded here.
		/// </summary>
		public bool Open(PrgSinkIF ps) {
			Cul tecsrc; List<Cul> src, tgt;
			var success = Open2(out tecsrc, out src, out tgt, ps);
			Culs = new TermiCuls(tecsrc, success ? src : null, success ? tgt : null);
			return success;
		}
		public virtual void Dispose() {}
		public virtual void Close() {}
		
		
		public bool SwitchCul(CulPair dsCuls, List<Cul> ss, List<Cul> ts, bool useCulOnly,PrgSinkIF ps)
		{
			// A pair whose source language differs from the technical source is refused. An
			// already selected pair returns true without reloading.
			if (!Cul.IsSameLng(dsCuls.Src,  Culs.SrcTech)) { return false; }
			if (Culs.isSelected(dsCuls)) { return true; } 
			// The new TermiCuls holds only this pair's cultures as available ones and takes the
			// pair's source as technical source, replacing what Open set up.
			Culs = new TermiCuls(dsCuls.Src,  dsCuls.Src.exToList(), dsCuls.Tgt.exToList());
			Culs.setCuls(dsCuls, ss, ts);
			this.TC = GetTermColl(useCulOnly, ps);
			return true;
		}
		public bool SwitchCul(CulPair cp, bool useCulOnly,PrgSinkIF ps)
		{
			if (!Cul.IsSameLng(cp.Src,  Culs.SrcTech)) { return false; }
			if (Culs.isSelected(cp)) { return true; } 
			Culs = new TermiCuls(cp.Src,  cp.Src.exToList(), cp.Tgt.exToList());
			Culs.setCuls(cp);
			this.TC = GetTermColl(useCulOnly, ps);
			return true;
		}

		public virtual int GetTranslatedTermCount()
		{
			if (TC == null) return -1;
			return 0;
		}
		
		public RelIF AddRel() { return AddRel(Guid.NewGuid()); }
		public RelIF AddRel(Guid uid) { return AddRel(uid, string.Empty); }
		public virtual RelIF AddRel(Guid uid, string s) { return addRel(uid, s); }
		
		protected RelIF addRel() { return addRel(Guid.NewGuid()); }
		protected RelIF addRel(Guid uid) {	return addRel(uid, string.Empty); }
		protected RelIF addRel(Guid uid, string s) {
			var rel = TermRelFac.I.FromDB(TC, uid, s);
			addRelSrc_(rel); TC.AddRel(rel);
			return rel;
		}
		
		public virtual void DelRel(RelIF rel) { DelRel(rel.RelID); }
		public virtual void DelRels(List<Guid> rids) {
			foreach (var rid in rids)
			{
				delRelCasc(rid);
			}
		}
		public virtual void DelRel(Guid rid) { delRelCasc(rid); }
				
		protected void delRelCasc(Guid rid)
		{
			// ToArray takes a snapshot because delTrm removes terms while the loop runs.
			// deltrmsByRelID then clears any store rows left for the relation before the relation
			// itself is removed.
			foreach (var trm in TC.idToRel(rid).Trms.ToArray()) {
				delTrm(trm);
			}
			deltrmsByRelID(rid);
			delRel(rid);
		}
		
		protected void delRel(Rel rel) { delRel(rel.RelID); }
		protected void delRel(Guid rid) { delRelSrc_(rid); TC.RemRel(TC.idToRel(rid)); }
		
		public void UpdTrm(TrmIF trm)  { UpdTrm(trm.RelID, trm.UID, trm.data); }
		public virtual void UpdTrm(Guid rid, Guid tid, TrmDataEx td)  { updTrm(rid, tid, td); }
		protected void updTrm(TrmIF t)  { updTrm(t.RelID, t.UID, t.data); }
		
		protected void updTrm(Guid rid, Guid tid, TrmDataEx td)
		{
			var trm = TC.getTrm(tid);
			// The description index is keyed by the term's dscobj. The old entry comes out before
			// the store update and goes back afterwards only when the term's description is not
			// blank.
			if (TC.Dscs.ContainsKey(trm.dscobj)) { TC.Dscs.Remove(trm.dscobj); }
			updTrmSrc_(rid, tid, td);
			if (!trm.Dsc.exIsNullOrWS()) { TC.Dscs.Add(trm.dscobj, trm); }
		}
		/// <summary>
		/// Routes through updTrm rather than the abstract store update, so the description index is
		/// refreshed as well.
		/// </summary>
		protected void updTrmSrc_(TrmIF t)  { updTrm(t.RelID, t.UID, t.data); }
        
		public virtual void DelTrms(List<TrmIF> trms)
		{
			foreach (var trm in trms) {
				delTrm(trm);
			}
		}
		public virtual void DelTrm(TrmIF trm)  { delTrm(trm); }
		
		protected void delTrm(TrmIF trm) {
			delTrmSrc_(trm);
			TC.RemTrm(trm);
		}

		/// <summary>
		/// Defaults are a plain term type, no category or comment, unspecified part of speech and
		/// default priority.
		/// </summary>
		public TrmIF AddTrm(string txt, Cul cul) { return AddTrm(TermType.Term, txt, cul, string.Empty, PartOfSpeech.Unspecified, string.Empty, Trm.DefPrio); }
		public TrmIF AddTrm(TermType typ, string txt, Cul cul, string cat, PartOfSpeech pos, string com, int pri)
			{ return AddTrm(typ, txt, cul, cat, pos, com, pri, null); }
		public TrmIF AddTrm(string txt, Cul cul, RelIF rel)  { return AddTrm(TermType.Term, txt, cul, string.Empty, PartOfSpeech.Unspecified, string.Empty, Trm.DefPrio, rel); }
		public TrmIF AddTrm(TrmIF trm) { return addTrm(trm); }
		
		public virtual TrmIF AddTrm(TermType typ, string txt, Cul cul, string cat, PartOfSpeech pos, string com, int pri, RelIF rel) {
			return addTrmCasc(typ, txt, cul, cat, pos, com, pri, rel);
		}
		
		protected TrmIF addTrmCasc(TermType typ, string txt, Cul cul, string cat, PartOfSpeech pos, string com, int pri, RelIF rel1)
		{
			// A null relation gets a fresh one, so each such term starts its own relation.
			var rel = rel1 ?? addRel();
			return addTrm(typ, txt, cul, cat, pos, com, pri, rel);			
		}
		
		protected TrmIF addTrm(TermType typ, string txt, Cul cul, string cat, PartOfSpeech pos, string com, int pri, RelIF rel)
		{
			// The text is trimmed, and the term is stamped with the current local time and the
			// store's user name.
			var trm = new Trm(rel.RelID, Guid.NewGuid(), typ, txt.Trim(), DateTime.Now, Username, cul, cat, pos, com, pri) { rel = rel };
			return addTrm(trm);
		}
        
		protected TrmIF addTrm(TrmIF trm)
		{
			addTrmSrc_(trm);
			TC.AddTrm(trm);
			return trm;
		}
		
		protected virtual void addTrmsSrc_(List<KeyValuePair<RelIF, TrmIF>> newWrds) {
			foreach (var t in newWrds) { addRelSrc_(t.Key); addTrmSrc_(t.Value); }
		}

		/// <summary>
		/// Builds one new relation and term per word without touching the store or TC; callers add
		/// them afterwards.
		/// </summary>
		protected List<KeyValuePair<RelIF, TrmIF>> CreTrm(List<String> wrds, Cul src)
		{
			List<KeyValuePair<RelIF, TrmIF>> newWrds = new List<KeyValuePair<RelIF, TrmIF>>();
			foreach (var t in wrds)
			{
				var rel = TermRelFac.I.Create(this.TC);
				var trm = CreTrm(rel,t, src);
				newWrds.Add(new KeyValuePair<RelIF, TrmIF>(rel, trm));
			}
			return newWrds;			
		}

		protected virtual TrmIF CreTrm(RelIF r,string txt, Cul src) {
			return new Trm(r.RelID, Guid.NewGuid(), TermType.Term, txt, DateTime.Now, Username, src, "", PartOfSpeech.Unspecified, null, Trm.DefPrio) { rel = r };
		}

		public virtual void AddTrmSrc(PrgSinkIF ps, List<string> newWrds, Cul src)
		{
			// Null input adds nothing. The whole batch goes to the store first, then each pair
			// joins TC with one progress step.
			if (newWrds == null) return;
			List<KeyValuePair<RelIF, TrmIF>> newWrdPair = CreTrm(newWrds, src);
			this.addTrmsSrc_(newWrdPair);
			ps.Reset(newWrds.Count);
			foreach (var t in newWrdPair) { TC.AddRel(t.Key); TC.AddTrm(t.Value); ps.Inc(); }
		}
	
		public void ImportTrn(PrgSinkIF ps, List<string> trnTxts, bool belnerenLow, bool remDupl, bool split)
		{
			if (TC == null) return;
			// Existing source terms and the new texts are normalised the same way: word by word
			// when split is set, otherwise as whole texts. With remDupl, entries whose key already
			// exists among the source terms are dropped, and the rest are added as source terms.
			var ci = Culs.src.SGCul;
			var trmTxtClms = getTrmSrcs();
			var trmWrds = split ?
				trmTxtClms.TxtsToBelnerenTrmWrds(ps, ci, belnerenLow) :
				trmTxtClms.TxtsToBelnerenTrmTxts(ps, ci, belnerenLow);
			var newWrds = (split ?
				trnTxts.TxtsToBelnerenTrmWrds(ps, ci, belnerenLow) :
				trnTxts.TxtsToBelnerenTrmTxts(ps, ci, belnerenLow))
				.Where(p => !remDupl || !trmWrds.ContainsKey(p.Key))
				.Select(p => p.Value).ToList();
			AddTrmSrc(ps, newWrds, Culs.src);
		}

		public void ImportTrn(PrgSinkIF ps, DataTable dataTable, bool casesensitive)
		{
			if (TC == null) return;
			var src = new Dictionary<string, int>();
			// Texts already in the collection, from any culture, are seeded with a count of zero.
			// They are not lowercased, so a capitalised existing term does not block its lowercase
			// form.
			foreach (var trm in TC.Trms) { if (!src.ContainsKey(trm.Txt)) { src.Add(trm.Txt, 0); } }
			ps.Reset(dataTable.Rows.Count);
			foreach (DataRow row in dataTable.Rows)
			{
				ps.Inc();
				if (ps.CancellationPending) return;
				foreach (var ws0 in ExDataRow.getTxtTT(row, this.Culs.src).SplitWords(true))
				{
					// Unless casesensitive is set, words are lowercased with the source culture.
					// Example: a row that splits into Pump and pump adds one term pump and then
					// raises its count to one; each new term gets its own relation.
					var ws = ws0; if (!casesensitive) { ws = ws.ToLower(this.Culs.src); }
					if (!src.ContainsKey(ws)) {
						AddTrm(TermType.Term, ws, this.Culs.src, string.Empty, PartOfSpeech.Unspecified, string.Empty, Trm.DefPrio);
						src.Add(ws, 0);
					} else {
						src[ws]++;
					}
				}
			}
		}
		
		public virtual void ImportTrm(PrgSinkIF ps, List<TermRawXlsRow> import)
		{
			foreach(var row in import) {

				if (row.src.txt.exIsNullOrWS() && row.tgt.txt.exIsNullOrWS()) continue;

				// A row without a relation id gets a new relation only when it has source text; a
				// target-only row without one raises an exception.
				var rid = row.rel_id ?? (row.src.txt.exIsNullOrWS() ? throw null : AddRel().RelID);
				ImportRow(rid,  row);
			}
		}
		
		public void ImportRow(Guid relid, TermRawXlsRow row)
		{
			// The source half is imported under the source culture and the target half under the
			// target culture, both into the same relation.
			ImportHalf(relid, row.src, Culs.src);
			ImportHalf(relid, row.tgt, Culs.tgt);
		}
		
		public void ImportHalf(Guid relid, TermRawXlsRowHalf row, Cul c)
		{
			if (row.txt.exIsNullOrWS()) return;
			
			if (row.uid.HasValue)
			{
				// A known uid updates the existing term only when its text changed, writing the
				// change straight to the store. Otherwise the text becomes a new term in the
				// relation.
				var trm = TC.getTrm(row.uid.Value);
				if (trm.Txt != row.txt) { trm.Txt = row.txt; updTrmSrc_(trm.RelID, trm.UID, trm.data); }
			}
			else
			{
				AddTrm(row.txt, c, TC.idToRel(relid));
			}
			
			// Any abbreviation other than the empty string, null included, raises an exception
			// after the text has already been imported.
			if (row.abb != "") throw null;
		}

		public virtual void ImportTrm(PrgSinkIF ps, TBXbody import, DateTime exportdate, ImportModes importmode)
		{
			// The importer receives the collection plus callbacks for updating a term, adding a
			// term, and creating a relation with a given id when TC lacks it. The import mode and
			// export date are passed along unchanged.
			var imp = new TerminologyImporter(TC, updTrm, (trm) => { AddTrm(trm); }, delegate (Guid relid) { if (!TC.ContainsRelID(relid)) { AddRel(relid); } }, importmode, exportdate);
			imp.impTBX(import);
		}
		
		public virtual void ImportTrm(PrgSinkIF ps, TCIF import, DateTime exportdate, ImportModes importmode)
		{
			var imp = new TerminologyImporter(TC, updTrm, (trm) => { AddTrm(trm); }, delegate(Guid relid) { if (!TC.ContainsRelID(relid)) { AddRel(relid); } }, importmode, exportdate);
			imp.impTBX(import);
		}
	}
}
