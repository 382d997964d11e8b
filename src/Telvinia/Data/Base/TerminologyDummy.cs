/*
 * An in-memory terminology that keeps its relations and terms in a private TermColl rather than an
 * external store. The base class's source hooks for adding relations and adding, updating and
 * deleting terms edit that collection. GetTermColl builds a fresh collection from it, restricted
 * to relations that contain a selected source culture. NewDummy opens the instance and switches it
 * to the given culture pair before returning it.
 */
using Telvinia.Component;
using System;
using System.Linq;
using Telvinia.Str;
using System.Collections.Generic;
using System.Xml;

namespace Telvinia.Data.Base
{
	public class TerminologyDummy : TerminologyBase
	{
		/// <summary>
		/// The instance is opened before the culture switch, with the pair's source and target each
		/// wrapped as a one-element list.
		/// </summary>
		public static TerminologyDummy NewDummy(string name, CulPair cp, PrgSinkIF ps)
		{
			var a = new TerminologyDummy(name, cp.Src);
			a.Open(ps);
			a.SwitchCul(cp,cp.Src.exToList(), cp.Tgt.exToList(), false,ps);
			return a;
		}
		public override int VersionCurrent => 0;

		readonly TCIF tc_;
		readonly Cul tecSrc;
		public TerminologyDummy(string name,Cul src) : base(name,name, "Dummy" , DictionaryType.DummyTerm, "none", 0)
		{
			tc_ = new TermColl(()=>name);
			tecSrc = src;
		}
        protected override void delRelSrc_(Guid rid) => throw new NotImplementedException();
        protected override TCIF GetTermColl(bool useChkCul, PrgSinkIF ps)
		{
			var a = new List<RelIF>();
			var b = new List<TrmIF>();
			// The progress sink is reset to the relation count and advanced once per relation,
			// whether or not that relation is kept.
			ps.Reset("Loading terms", tc_.Rels.Count());
            foreach (var r in tc_.Rels)
            {
				if (Culs.selSrcs.Any(p => r.ContainsCul(p)))
                {
					// Each kept relation is rebuilt with a null first argument and an empty
					// string, and its terms are copied with the same relation ID, UID and data.
					a.Add(new Rel(null, r.RelID, string.Empty));
                    foreach (var t in r.Trms)
                    {
						b.Add(new Trm(r.RelID, t.UID, t.data));
					}
				}
				ps.Inc();
			}
			return TermCollFac.I.CreateV2(NameShrt, a,b);
		}

		/// <summary>
		/// Reports success with empty source and target lists, passing on the culture given to the
		/// constructor.
		/// </summary>
		protected override bool Open2(out Cul tecSrc, out List<Cul> src, out List<Cul> tgt, PrgSinkIF ps)
		{
			src = new List<Cul>();
			tgt = new List<Cul>();
			tecSrc = this.tecSrc;
			return true;
		}

        protected override void addRelSrc_(RelIF rel) => tc_.AddRel(TermRelFac.I.Create(tc_, rel.RelID));
        protected override void updTrmSrc_(Guid rid, Guid tid, TrmDataEx td) => tc_.getTrm(tid).SetValsEx(td);
		protected override void delTrmSrc_(TrmIF trm) => tc_.RemTrm(tc_.getTrm(trm.UID));

		protected override void addTrmSrc_(TrmIF trm) => tc_.AddTrm(new Trm(trm.RelID, trm.UID, trm.data));

        /// <summary>
        /// Adds one relation holding two Term entries, the source text in the pair's source culture
        /// and the target text in its target culture, each with a new GUID and default priority.
        /// Both share the creation date crd but take their own change dates.
        /// </summary>
        public void AddTrm(TxtPair tp, DateTime crd,	DateTime chdsrc,DateTime chdtgt, CulPair cp)
		{
			var r = AddRel();
			AddTrm(new Trm(r.RelID, Guid.NewGuid(), TermType.Term, tp.Src, chdsrc, "dummyuser", crd, "dummyuser", cp.Src, "", PartOfSpeech.Unspecified, "", Trm.DefPrio));
			AddTrm(new Trm(r.RelID, Guid.NewGuid(), TermType.Term, tp.Tgt, chdtgt, "dummyuser", crd, "dummyuser", cp.Tgt, "", PartOfSpeech.Unspecified, "", Trm.DefPrio));
		}
		/// <summary>
		/// Overload that uses one date for creation and for both change dates.
		/// </summary>
		public void AddTrm(TxtPair tp, DateTime dt, CulPair cp) => AddTrm(tp, dt, dt, dt, cp);

        public override void ImportTrm(PrgSinkIF ps,XmlNode import, ImportModes importmode) => throw new NotImplementedException();

        protected override void deltrmsByRelID(Guid rid) => throw new NotImplementedException();
    }
}
