/*
 * Implements a term entry whose editable fields live in a TrmDataEx object: text, type, culture,
 * category, part of speech, description, priority and the change and creation stamps all read and
 * write through data. TrmFac builds a new default term for a relation, and all constructors chain
 * down to the one with thirteen arguments. The SetVals family copies values from other data or
 * terms. Matching results and frequency are plain settable properties kept beside data.
 */
using System;
using Telvinia.Component;
using Telvinia.Str;

namespace Telvinia.Data.Base
{
    public class TrmFac
    {
        /// <summary>
        /// Gives a new term a fresh UID, type Term, empty text, category and description, and
        /// priority 50. The current local time becomes both the change and the creation date, and
        /// user becomes both the change and the creation user.
        /// </summary>
        public static TrmIF CreateDefault(RelIF rel, string user, Cul c)
        {
            return new Trm(rel.RelID, Guid.NewGuid(), TermType.Term, "", DateTime.Now, user, c, "", PartOfSpeech.Unspecified, "", Trm.DefPrio);

        }
    }

    public class Trm : TrmIF, TrmOrDscIF
    {
        /// <summary>
        /// Used by every constructor except the two that take the priority as a parameter.
        /// </summary>
        public const int DefPrio = 50;

        public TrmDscIF dscobj { get; private set; }

        #region matching related

        // für das Merken des Matches zum letzten Termeintrag, für die Tabellenfärbung
        // im markierten Text. Damits flotter geht.
        // Auch f das Merken des Suchergebnisses des Satzdurchlaufs
        public int MatchPercent { get; set; }

        public bool HasTargetMatch { get; set; }

        #endregion matching related

        public int Frequency { get; set; }

        #region Ctor

        public override String ToString()
        {
            return this.Txt;
        }

        /// <summary>
        /// Placeholder term for a culture: empty ids, empty text and description, null category and
        /// users, and the default date.
        /// </summary>
        public Trm(Cul cul) : this(Guid.Empty, Guid.Empty, TermType.Term, string.Empty, default(DateTime), null, cul, null, PartOfSpeech.Unspecified, string.Empty, DefPrio) { }
        public Trm(Guid relid, Cul cul) : this(relid, Guid.Empty, TermType.Term, string.Empty, default(DateTime), null, cul, null, PartOfSpeech.Unspecified, string.Empty, DefPrio) { }
        /// <summary>
        /// Copies the fields of d except its priority and creation stamps. Priority is reset to
        /// DefPrio, and d's change date and user also become the creation date and user.
        /// </summary>
        public Trm(Guid relid, Guid uid, TrmDataEx d) : this(relid, uid, d.Typ, d.Txt, d.ChangeDate, d.ChangeUser, d.Cul, d.Cat, d.POS, d.Dsc, DefPrio) { }
        /// <summary>
        /// Creation date and user are set equal to the change values.
        /// </summary>
        public Trm(Guid relid, Guid id, TermType type, String txt, DateTime chd, String cha, Cul cul, String cat, PartOfSpeech pos, String dsc, int prio) : this(relid, id, type, txt, chd, cha, chd, cha, cul, cat, pos, dsc, prio) { }
        public Trm(Guid relid, Guid uid, TermType typ, String txt, DateTime chd, String cha, DateTime crd, String cra, Cul cul, String cat, PartOfSpeech pos, String dsc, int prio)
        {
            // data must be created first, because every following property assignment writes
            // through it; moving this line down would raise a NullReferenceException. The culture
            // is set only here, through the TrmDataEx constructor.
            this.data = new TrmDataEx(cul);
            this.RelID = relid;
            this.POS = pos;
            this.Cat = cat;
            this.Dsc = dsc;
            // Created once, after Dsc has been assigned; the private setter keeps it for the
            // term's lifetime.
            this.dscobj = new TrmDsc(this);
            this.Pri = prio;
            this.UID = uid;
            this.Typ = typ;
            this.Txt = txt;
            this.ChangeDate = chd;
            this.ChangeUser = cha;
            this.CreateDate = crd;
            this.CreateUser = cra;
        }

        #endregion Ctor



        /// <summary>
        /// No constructor sets rel; from construction on, only RelID links the term to its
        /// relation.
        /// </summary>
        public RelIF rel { get; set; }
        public Guid RelID { get; set; }

        public Guid UID { get; set; }
        public TrmDataEx data { get; private set; }

        public String ChangeUser { get { return data.ChangeUser; } set { data.ChangeUser = value; } }
        public String CreateUser { get { return data.CreateUser; } set { data.CreateUser = value; } }
        public DateTime ChangeDate { get { return data.ChangeDate; } set { data.ChangeDate = value; } }
        public DateTime CreateDate { get { return data.CreateDate; } set { data.CreateDate = value; } }
        public Cul Cul { get { return data.Cul; } set { data.Cul = value; } }
        public String Dsc { get { return data.Dsc; } set { data.Dsc = value; } }

        public String Cat { get { return data.Cat; } set { data.Cat = value; } }
        public String Txt { get { return data.Txt; } set { data.Txt = value; } }
        public TermType Typ { get { return data.Typ; } set { data.Typ = value; } }
        public PartOfSpeech POS { get { return data.POS; } set { data.POS = value; } }
        public int Pri { get { return data.Pri; } set { data.Pri = value; } }

        /// <summary>
        /// A new TxtCul is built on every read, so it reflects the current Txt and Cul.
        /// </summary>
        public TxtCul TxtCul { get { return new TxtCul(this.Txt, this.Cul); } }

        /// <summary>
        /// These are exact comparisons: a combined value such as matchable makes isNonWord, isAbb,
        /// isTerm and isAbbOrTerm all false.
        /// </summary>
        public bool isNonWord { get { return this.Typ == TermType.NotTerm; } }
        public bool isAbb { get { return this.Typ == TermType.Abbreviation; } }
        public bool isTerm { get { return this.Typ == TermType.Term; } }
        public bool isAbbOrTerm { get { return this.isAbb || this.isTerm; } }


        #region SetVals

        /// <summary>
        /// Copies the content fields and change stamps of tdx; culture, priority and creation
        /// stamps stay as they are.
        /// </summary>
        public virtual void SetValsEx(TrmDataEx tdx)
        {
            SetVals(tdx.data, tdx.ChangeDate, tdx.ChangeUser);
        }

        public virtual void SetVals(TrmData mt, DateTime chd, string chu)
        {
            SetVals(mt);
            this.ChangeDate = chd;
            this.ChangeUser = chu;
        }

        /// <summary>
        /// Copies only type, text, description, category and part of speech; culture, priority, ids
        /// and stamps are left unchanged.
        /// </summary>
        public virtual void SetVals(TrmData mt)
        {
            this.Typ = mt.Typ;
            this.Txt = mt.Txt;
            this.Dsc = mt.Dsc;
            this.Cat = mt.Cat;
            this.POS = mt.POS;
        }
        /// <summary>
        /// Also takes over the other term's culture, but not its dates, users, priority or ids.
        /// </summary>
        public virtual void SetVals(TrmIF mt)
        {
            SetVals(mt.data.data);
            this.Cul = mt.Cul;
        }
        /// <summary>
        /// The copy shares RelID and UID with this term and gets its values through the TrmDataEx
        /// copy constructor. Because the chained constructor is used, priority becomes DefPrio and
        /// the creation stamps take the change values. rel, MatchPercent, HasTargetMatch and
        /// Frequency are not carried over.
        /// </summary>
        public virtual TrmIF Clone()
        {
            return new Trm(this.RelID, this.UID, new TrmDataEx(this.data));
        }

        #endregion SetVals

        public TrmIF TrmIF { get { return this; } }

        public TrmFlagsIF Flags { get { return data.Flags; } }
    }
}
