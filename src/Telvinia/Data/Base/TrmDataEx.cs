/*
 * Wraps a TrmData with creation and change dates and users, and forwards the term fields to it.
 * The setters write through to the wrapped data, so two TrmDataEx objects built on the same
 * TrmData instance see each other's edits.
 */
using System;

namespace Telvinia.Data.Base
{
	public class TrmDataEx
	{
		/// <summary>
		/// Copies through the ten-value constructor, which builds a separate TrmData; Pri is not
		/// among the values passed, so the copy carries Trm.DefPrio.
		/// </summary>
		public TrmDataEx(TrmDataEx tmp) :this(tmp.Typ,tmp.Txt,tmp.ChangeDate,tmp.ChangeUser, tmp.CreateDate, tmp.CreateUser, tmp.Cul, tmp.Cat, tmp.POS, tmp.Dsc) { }
		public TrmDataEx(TermType typ,string txt, DateTime chd, string cha, DateTime crd, string cra, Cul cul, string cat, PartOfSpeech pos, string dsc) : this(chd,cha,crd,cra,new TrmData(typ,pos,cul,txt, cat, dsc,Trm.DefPrio)) { }
		/// <summary>
		/// Uses one date and one user for both creation and change.
		/// </summary>
		public TrmDataEx(DateTime d, string u, TrmData data) : this(d, u,d,u, data) { }
		public TrmDataEx(DateTime chd, string cha, DateTime crd, string cra, TrmData d)
		{
			data =d;
			ChangeDate = chd;
			ChangeUser = cha;
			CreateDate = crd;
			CreateUser = cra;
		}
		/// <summary>
		/// The dates keep DateTime's default and the users stay null.
		/// </summary>
		public TrmDataEx(Cul c)
		{
			data = new TrmData(c);
		}
		public DateTime ChangeDate { get; set; }

		public string ChangeUser { get; set; }
		public DateTime CreateDate { get; set; }
		public string CreateUser { get; set; }

		public Cul Cul
		{
			get { return data.Cul; }
			set { data.Cul = value; }
		}
        public TrmData data { get; set; }
		public string Txt
		{
			get { return data.Txt; }
			set { data.Txt = value; }
		}
		public string Dsc
		{
			get { return data.Dsc; }
			set{ data.Dsc = value;}
		}
		public string Cat
		{
			get { return data.Cat; }
			set {data.Cat = value;}
		}

		public TermType Typ
		{
			get { return data.Typ; }
			set { data.Typ = value;}
		}

		public PartOfSpeech POS
		{
			get{return data.POS;}
			set{data.POS = value;}
		}

		public int Pri
		{
			get { return data.Pri; }
			set { data.Pri = value; }
		}

		/// <summary>
		/// Built anew on each read from the current text and culture.
		/// </summary>
		public TxtCul TxtCul => new TxtCul(Txt, Cul);

		public static TrmDataEx CreateDefault(Cul cul, string user)
		{
            // The clock is read once, so the creation and change dates are equal.
            DateTime now = DateTime.Now;
            return new TrmDataEx(now, user, now, user, TrmData.CreateDefault(cul));
		}

		public TrmFlagsIF Flags => data.Flags;
	}
}
