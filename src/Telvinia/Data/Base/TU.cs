/*
 * Models translation units and their per-culture variants. TUBase keeps, for each culture, the
 * first variant added and a list of all variants, counting the extras as duplicates. Its pair
 * accessors take the first two cultures as source and target. TUTE fixes one source/target pair at
 * construction and then refuses further Add calls. TUV holds one variant's text, dates, users,
 * project and preparsed text. Units are equal and ordered by id and then target text.
 */
using Telvinia;
using System;
using System.Linq;
using System.Collections.Generic;
using Telvinia.Component;

namespace Telvinia.Data.Base {
	public abstract class TUBase : TUIF, IEquatable<TUIF>, IComparable<TUIF> {
		/// <summary>
		/// Every variant added for a culture, duplicates included; getWithDupl reads from here.
		/// </summary>
		private readonly Dictionary<Cul, List<TUVIF>> culToTUVsWITHDUPLS = new Dictionary<Cul, List<TUVIF>>();
		/// <summary>
		/// Only the first variant added per culture; the indexer, Culs, CulCount and TUVList read
		/// from here.
		/// </summary>
		private readonly Dictionary<Cul, TUVIF> culToTUVs = new Dictionary<Cul, TUVIF>();

		public int InternalDuplCount {
			get; private set;
		}

		public bool hasDupl => this.InternalDuplCount > 0;

		/// <summary>
		/// Adding two variants for the same culture leaves CulCount at 1, puts both in getWithDupl
		/// and raises InternalDuplCount to 1.
		/// </summary>
		public virtual void Add(Cul c, TUVIF t) {
			if (!this.culToTUVsWITHDUPLS.ContainsKey(c)) {
				this.culToTUVsWITHDUPLS.Add(c, new List<TUVIF>());
			}
			this.culToTUVsWITHDUPLS[c].Add(t);
			if (!this.culToTUVs.ContainsKey(c)) {
				this.culToTUVs.Add(c, t);
			} else {
				this.InternalDuplCount++;
				return;
			}
		}

		/// <summary>
		/// The dictionary indexer throws KeyNotFoundException for a culture that was never added.
		/// </summary>
		public List<TUVIF> getWithDupl(Cul c) => this.culToTUVsWITHDUPLS[c];

		public IEnumerable<Cul> Culs => culToTUVs.Keys;

		public int CulCount => culToTUVs.Count;

		public bool hasCul(Cul c) => this.culToTUVs.ContainsKey(c);

		public TUVIF this[Cul c] => this.culToTUVs[c];


		public TEContentType ct {
			get;
			protected set;
		}

		public bool tmp {
			get;
			protected set;
		}

		public Guid tuid {
			get;
			protected set;
		}

		public List<TUVIF> TUVList => this.culToTUVs.Values.ToList();

		public virtual TUVPair TUVPair {
			get {
				var tuvs = this.TUVList;
				// The first listed variant is taken as source and the second as target; with fewer
				// than two cultures the list indexer throws ArgumentOutOfRangeException.
				return Base.TUVPair.Merge(tuvs[0], tuvs[1]);
			}
		}

		public virtual CulPair CulPair {
			get {
				var t = Culs.ToList();
				return new CulPair(t[0], t[1]);
			}
		}

		public TxtCulPair TxtCulPair => new TxtCulPair(this.TxtPair, this.CulPair);

		public TxtPair TxtPair => this.TUVPair.TxtPair;

		/// <summary>
		/// Two units are equal when BelnerenTUIFByIDTgttxt finds the same tuid and the same target
		/// text.
		/// </summary>
		public bool Equals(TUIF other) => BelnerenTUIFByIDTgttxt.I.Equals(this, other);

		public int CompareTo(TUIF other) => BelnerenTUIFByIDTgttxt.I.Compare(this, other);

		/// <summary>
		/// Writes the culture count, duplicate count, target changer and change date, then the text
		/// and culture pair.
		/// </summary>
		public override string ToString() => ExString.exFmt("{0}/{1}/{2}@{3}: {4} ", this.CulCount, this.InternalDuplCount, this.TUVPair.Tgt.chu, this.TUVPair.Tgt.chd, this.TxtCulPair);
	}
	public class TUVPair : SrcTgtPair<TUVIF> {
		public static TUVPair FromTM(TEContentType ct, TxtPair tp, DateTime chd, string chu, DateTime crd, string cru, string prj) {
			return new TUVPair(TUV.FromPG(ct, tp.Src, chd, chu, crd, cru,prj), TUV.FromPG(ct, tp.Tgt, chd, chu, crd, cru,prj));
		}
		public static TUVPair FromTranslatorFile(TEContentType ct, TxtPair tp, DateTime now) {
			// Both variants get the same timestamp for creation and change, and no user.
			return new TUVPair(TUV.FromTranslatorFile(ct, tp.Src, now), TUV.FromTranslatorFile(ct, tp.Tgt, now));
		}
		public static TUVPair Merge(TUVIF src, TUVIF tgt) {
			return new TUVPair(src, tgt);
		}

		public TxtPair TxtPair {
			get;set;
		}

		private TUVPair(TUVIF s, TUVIF t) : base(s, t) {
			// The text pair is captured from the variants' texts here; later edits to a variant's
			// settable txt do not change it.
			TxtPair = new TxtPair(s.txt, t.txt);
		}
	}
	public class TUTMX : TUBase {
		public TUTMX(Guid id, TEContentType ct, bool tmp) {
			this.tuid = id;
			this.ct = ct;
			this.tmp = tmp;
		}
	}
	public class TUTE : TUBase {
		public static TUTE FromTranslatorFile(TxtPair tp, CulPair cp, TEContentType ct, DateTime now) {
			var tuvp = TUVPair.FromTranslatorFile(ct, tp, now);
			// Units from a translator file get the empty Guid as id.
			return new TUTE(default(Guid), cp, ct, false, tuvp);
		}
		public static TUTE FromTM(Guid tuid, TxtPair tp, CulPair cp, TEContentType ct, string prj, bool isTmp, DateTime chd, string chu, DateTime crd, string cru) {
			var tuvp = TUVPair.FromTM(ct, tp, chd, chu, crd, cru,prj);
			return new TUTE(tuid, cp, ct, isTmp, tuvp);
		}
		public static TUTE CreatNew(TxtPair tp, CulPair cp, TEContentType ct, string prj, bool isTmp, string un) {
			// One local timestamp and one user name serve as both creation and change values.
			var dt = DateTime.Now;
			return new TUTE(Guid.NewGuid(), tp, cp, ct, prj,isTmp,dt,un,dt,un);
		}
		/// <summary>
		/// Leaves the dates at default and the users null.
		/// </summary>
		public TUTE(Guid tuid, TxtPair tp, CulPair cp, TEContentType ct, string prj, bool isTmp) : this(tuid, tp, cp, ct, prj, isTmp, default(DateTime), null, default(DateTime), null) {
		}
		public TUTE(Guid tuid, string s, string t, CulPair cp, TEContentType ct, string prj,bool isTmp, DateTime chd, String chu, DateTime crd, String cru) : this(tuid, new TxtPair(s, t), cp, ct, prj,isTmp,chd,chu,crd,cru) {
		}
		public TUTE(Guid tuid, TxtPair tp, CulPair cp, TEContentType ct, string prj,bool isTmp, DateTime chd, String chu, DateTime crd, String cru) : this(tuid, cp, ct, isTmp, TUVPair.FromTM(ct, tp, chd, chu, crd, cru,prj)) {
		}
		/// <summary>
		/// The source is registered before the target through the base Add. If both cultures are
		/// the same, the target is counted as a duplicate of the source instead of becoming a
		/// second culture.
		/// </summary>
		public TUTE(Guid tuid, CulPair cp, TEContentType ct, bool isTmp, TUVPair tuvp) {
			this.ct = ct;
			this.tuid = tuid;
			this.tmp = isTmp;
			this.cp2 = cp;
			this.tp2 = tuvp;
			Add2(cp2.Src, tp2.Src);
			Add2(cp2.Tgt, tp2.Tgt);
		}
		/// <summary>
		/// Returns the pair stored at construction rather than rebuilding it from the culture
		/// dictionary.
		/// </summary>
		public override TUVPair TUVPair => tp2;

		public TUVPair tp2 {
			get; private set;
		}

		public CulPair cp2 {
			get; private set;
		}

		public override CulPair CulPair => cp2;

		private void Add2(Cul c, TUVIF t) => base.Add(c, t);

		/// <summary>
		/// The public Add is blocked so the pair stays fixed; construction goes through Add2 into
		/// the base instead.
		/// </summary>
		public override void Add(Cul c, TUVIF t) => throw new NotSupportedException();

	}
	public class TUV : TUVIF, IComparable<TUVIF> {
		public static TUV FromTMX(string s, DateTime chd, string chu, DateTime crd, string cru) {
			return new TUV(TEContentType.Text, s, chd, chu, crd, cru, null, s);
		}
		public static TUV FromPG(TEContentType ct, string s, DateTime chd, string chu, DateTime crd, string cru, string prj) {
			return new TUV(ct, s, chd, chu, crd, cru, prj, s);
		}
		public static TUV FromTranslatorFile(TEContentType ct, string s, DateTime now) {
			return new TUV(ct, s, now, null, now, null, null, s);
		}
		/// <summary>
		/// This constructor derives the preparsed text with StringOpsXML; the public factories use
		/// the other one and pass the raw text as preparsed text.
		/// </summary>
		private TUV(TEContentType ct, string s, DateTime chd, string chu, DateTime crd, string cru, string prj) : this(ct, s, chd, chu, crd, cru, prj, StringOpsXML.TagXMLToTelviniaFF(ct, s)) {
		}
		private TUV(TEContentType ct, string txt, DateTime chd, string chu, DateTime crd, string cru, string prj, string pre) {
			this.txt = txt;
			this.chd = chd;
			this.crd = crd;
			this.chu = chu;
			this.cru = cru;
			this.ct = ct;
			this.prj = prj;
			this.preParsedText = pre;
		}
		public override string ToString() => ExString.exFmt("\"{0}\"@{1}:{2}", this.txt, this.cru, this.chd);

		public string txt {
			get;
			set;
		}

		public DateTime chd {
			get;
			set;
		}

		public DateTime crd {
			get;
			set;
		}

		public string chu {
			get;
			set;
		}

		public string cru {
			get;
			set;
		}

		public TEContentType ct {
			get;
			set;
		}

		public string prj {
			get;protected set;
		}

		public string preParsedText {
			get;
		}

		/// <summary>
		/// Variants are ordered only by change date.
		/// </summary>
		public int CompareTo(TUVIF other) => this.chd.CompareTo(other.chd);
	}
}
