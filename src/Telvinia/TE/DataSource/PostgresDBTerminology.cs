/*
 * Terminology store backed by a PostgreSQL database. It builds a database factory from the master
 * connection and the terminology name. It implements the base class's *Src_ hooks by calling
 * AdaDBTerm with the transaction from its TokenCounterDB. Each public mutator wraps the base
 * operation in a token from that counter, and the hooks run inside it. SetSuccess is called only
 * after the wrapped work returns, so an exception leaves it uncalled. Opening reads the technical
 * source culture and every culture present in trm.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.DbFactory;
using Telvinia.Resources;
using System.Data.Common;

namespace Telvinia.TE.DataSource
{
	public class PostgresDBTerminology : TerminologyBase
	{
		internal TEMasterDBIF master__ { get; private set; }
		internal DbFacIF dbf { get; private set; }

		/// <summary>
		/// Schema version this code expects; it is passed to the base constructor, while
		/// VersionCurrent reads the version actually stored in the database through AdaDBTerm.
		/// </summary>
		public const int CURRENT_DB_VERSION = 10;
		/// <summary>
		/// Read-side counter that supplies the connection behind dbc and the tokens from getCon.
		/// </summary>
		private readonly TokenCounterDBRead ctdbc;
		/// <summary>
		/// Write-side counter that supplies the transaction behind dba, the tokens from beginTA and
		/// the SetSuccess marker; it starts as TriStateEnum.Uninitialized.
		/// </summary>
		private readonly TokenCounterDB ctdba;
		public override int VersionCurrent {
			get {
				return AdaDBTerm.I.GetVersion(dbf);
			}
		}

		#region constructor
		/// <summary>
		/// The identifier passed to the base is the name, "@" and the master's ServerPort, and the
		/// display text joins them with " on ". Username comes from the master's credentials.
		/// </summary>
		public PostgresDBTerminology(TEMasterDBIF temaster, string n)
			: base(n, $"{n}@{temaster.ServerPort}", $"{n} on {temaster.ServerPort}", DictionaryType.PGTerm, temaster.Creds.un, CURRENT_DB_VERSION)
		{
			master__ = temaster;
			dbf = ExtTEMasterDBIF.GetTelviniaDbFactoryTrm(master__, n);
			ctdba = new TokenCounterDB(dbf, TriStateEnum.Uninitialized);
			ctdbc = new TokenCounterDBRead(dbf);
		}
		#endregion


		/// <summary>
		/// Opens its own connection, loads the technical source culture and reads the distinct
		/// cultures in trm. Cultures sharing the source's language ID go to s and the rest to t.
		/// With source en-US and stored cultures en-GB, en-US and de-DE, s holds en-GB and en-US
		/// and t holds de-DE. Failures in reading trm are wrapped as "not a terminology", while a
		/// failure in loadTechSrc propagates as thrown.
		/// </summary>
		protected override bool Open2(out Cul tecSrc, out List<Cul> s, out List<Cul> t, PrgSinkIF ps)
		{
			using (DbConnection dbc = dbf.OpenConnection(false))
			{
				Cul src = tecSrc = AdaDBTerm.I.loadTechSrc(dbc);
				// load all available cultures
				List<Cul> tecCuls;
				try
				{
					DbCommand cmd = ExtDB.CreateCommand(dbc,
					"select distinct cul from trm");
					tecCuls = new List<Cul>();
					using (var reader = cmd.ExecuteReader())
						while (reader.Read())
						{
							tecCuls.Add(CulFac.FromIETF((string)reader[0]));
						}
					s = tecCuls.Where(p => p.LngID == src.LngID).ToList();
					t = tecCuls.Where(p => p.LngID != src.LngID).ToList();
					return true;
				}
				catch (DbException e)
				{
					throw new DataSourceException("Database is not a terminology", e);
				}
				catch (Exception e)
				{
					throw new DataSourceException("Database is not a terminology", e);
				}
			}
		}

		/// <summary>
		/// Runs the base clear inside one write token and marks it successful only when the base
		/// call returns.
		/// </summary>
		public override void Clear()
		{
			using (beginTA())
			{
				base.Clear();
				ctdba.SetSuccess();
			}
		}

		/// <summary>
		/// The culture pair is captured before Open so the same pair can be selected again with
		/// SwitchCul afterwards.
		/// </summary>
		public override void Reload(bool useChkCul, PrgSinkIF ps)
		{
			CulPair cp = Culs.culs;
			Open(ps);
			SwitchCul(cp, useChkCul, ps);
		}

		/// <summary>
		/// Runs the SQLCreateDBTerm scripts and then stores the source culture in the info table,
		/// all within one write token. Only failures from updTblInfo or SetSuccess are wrapped as
		/// "Could not create database"; script failures propagate unchanged.
		/// </summary>
		public void PrepareTerminology(Cul srcculture)
		{
			var scripts = AdaDB.getScripts("SQLCreateDBTerm");
			using (beginTA())
			{
				AdaDB.ExScriptsS(dba, scripts);
				try
				{
					AdaDBTerm.I.updTblInfo(dbf, dba, srcculture);					
					ctdba.SetSuccess();
				}
				catch (Exception e)
				{
					throw new DataSourceException("Could not create database", e);
				}
			}
		}

		#region TermTextApp specific		
		/// <summary>
		/// Loads the term collection from the database for the current source and target cultures.
		/// </summary>
		protected override TCIF GetTermColl(bool useCulOnly, PrgSinkIF ps)
		{
			return TermCollFacDB.I.loadTCIFOLD(dbf, new CulPair(Culs.src, Culs.tgt), useCulOnly, null, ps);
		}

		#endregion

		#region Database access
		private DbConnection dbc { get { return ctdbc.dbc; } }

		/// <summary>
		/// Transaction of the write counter; every *Src_ hook passes it to AdaDBTerm, so the hooks
		/// rely on an enclosing beginTA token.
		/// </summary>
		private DbTransaction dba { get { return ctdba.dba; } }

		private TokenAbs beginTA()
		{
			return ctdba.getToken();
		}

		private TokenAbs getCon(bool b)
		{
			return ctdbc.getToken();
		}
		#endregion

		#region ITerminologyFacade Members
		/// <summary>
		/// Each public mutator below follows the same pattern: it takes a write token, runs the
		/// base logic (which calls the *Src_ hooks) and then calls SetSuccess.
		/// </summary>
		public override void DelRels(List<Guid> rids)
		{
			using (beginTA())
			{
				base.DelRels(rids);
				ctdba.SetSuccess();
			}
		}

		/// <summary>
		/// Uses delRelCasc, so the relation and whatever it removes along with it are handled under
		/// one token.
		/// </summary>
		public override void DelRel(Guid rid)
		{
			using (beginTA())
			{
				delRelCasc(rid);
				ctdba.SetSuccess();
			}
		}

		/// <summary>
		/// The hooks below do no token handling of their own and write through dba.
		/// </summary>
		protected override void delRelSrc_(Guid rid)
		{
			AdaDBTerm.I.DelRel(rid, dba);
		}

		protected override void addRelSrc_(RelIF rel)
		{
			AdaDBTerm.I.InsRel(dbf, rel, dba);
		}

		public override void UpdTrm(Guid rid, Guid tid, TrmDataEx td)
		{
			using (beginTA())
			{
				base.UpdTrm(rid, tid, td);
				ctdba.SetSuccess();
			}
		}

		protected override void updTrmSrc_(Guid relid, Guid tid, TrmDataEx td)
		{
			AdaDBTerm.I.UpdTrm(dbf, dba, tid, td, Username);
		}

		public override void DelTrms(List<TrmIF> trms)
		{
			using (beginTA())
			{
				base.DelTrms(trms);
				ctdba.SetSuccess();
			}
		}

		public override void DelTrm(TrmIF trm)
		{
			using (beginTA())
			{
				base.DelTrm(trm);
				ctdba.SetSuccess();
			}
		}

		/// <summary>
		/// Deletes all terms of the given relation id through AdaDBTerm using the current
		/// transaction.
		/// </summary>
		protected override void deltrmsByRelID(Guid rid)
		{
			AdaDBTerm.I.DelTrmsBytRelid(dbf, rid, dba);
		}

		protected override void delTrmSrc_(TrmIF trm)
		{
			AdaDBTerm.I.DelTrm(dbf, trm, dba);
		}

		/// <summary>
		/// The term is returned only after SetSuccess, so a caller never gets a term from a call
		/// that threw.
		/// </summary>
		public override TrmIF AddTrm(TermType typ, string txt, Cul cul, string cat, PartOfSpeech pos, string com, int pri, RelIF rel)
		{
			using (beginTA())
			{
				TrmIF trm = base.AddTrm(typ, txt, cul, cat, pos, com, pri, rel);
				ctdba.SetSuccess();
				return trm;
			}
		}

		protected override void addTrmSrc_(TrmIF trm)
		{
			AdaDBTerm.I.InsTrm(dbf, trm, dba);
		}

		public override void Dispose()
		{
		}

		public override void Close()
		{
		}

		/// <summary>
		/// The TBX, term collection and spreadsheet-row imports all run the base import inside a
		/// single token, so the whole import gets one SetSuccess at the end.
		/// </summary>
		public override void ImportTrm(PrgSinkIF ps, TBXbody import, DateTime exportdate, ImportModes importmode)
		{
			using (beginTA())
			{
				base.ImportTrm(ps, import, exportdate, importmode);
				ctdba.SetSuccess();
			}
		}

		public override void ImportTrm(PrgSinkIF ps, TCIF import, DateTime exportdate, ImportModes importmode)
		{
			using (beginTA())
			{
				base.ImportTrm(ps, import, exportdate, importmode);
				ctdba.SetSuccess();
			}
		}

		public override void ImportTrm(PrgSinkIF ps, List<TermRawXlsRow> import)
		{
			using (beginTA())
			{
				base.ImportTrm(ps, import);
				ctdba.SetSuccess();
			}
		}

		public override void ImportTrm(PrgSinkIF ps, XmlNode import, ImportModes importmode)
		{
			// The export date comes from the exportdate attribute of the document root; a missing
			// attribute or unparsable text throws before any token is taken.
			DateTime exportdate = DateTime.Parse(import.OwnerDocument.DocumentElement.Attributes["exportdate"].Value);
			Dictionary<Guid, TrmIF> imports = new Dictionary<Guid, TrmIF>();
			Dictionary<Guid, RelIF> imprels = new Dictionary<Guid, RelIF>();
			using (beginTA())
			{
				try
				{
					// Walks termEntry, then langSet, then tig. The entry id is the relation id,
					// xml:lang gives the culture, and each tig builds one term from its child
					// elements.
					foreach (XmlNode nentry in import.SelectNodes("text/body/termEntry"))
					{
						// <termEntry id="79786c73-e299-4fb3-81d4-0dae9d921438">
						Guid relid = new Guid(nentry.Attributes["id"].Value);
						foreach (XmlNode nlset in nentry.SelectNodes("langSet"))
						{
							// <langSet lang="en">
							Cul trmcul = CulFac.FromIETF(nlset.Attributes["xml:lang"].Value);
							foreach (XmlNode nnode in nlset.SelectNodes("tig"))
							{
								TrmIF trm = new Trm(trmcul);
								foreach (XmlNode nstng in nnode.ChildNodes)
								{
									if (nstng.Name == "term")
									{
										// <term id="e08c8fcd-f012-479b-bca6-f6dbd05f1f64">Ametralladora</term>
										Guid trmid = new Guid(nstng.Attributes["id"].Value);
										trm.Txt = nstng.InnerText;
										trm.UID = trmid;
									}
									else if (nstng.Name == "termNote")
									{
										// <termNote type="termType">fullForm</termNote>
										string t = nstng.Attributes["type"].Value;
										// Both switches look at the same note text: the first sets
										// the term type only when the note type is termType, the
										// second sets part of speech only when it is partOfSpeech,
										// and other values leave the defaults.
										switch (nstng.InnerText)
										{
											case "abbreviation": if (t == "termType") trm.Typ = TermType.Abbreviation; break;
											case "notterm": if (t == "termType") trm.Typ = TermType.NotTerm; break;
										}
										switch (nstng.InnerText)
										{
											case "adjective": if (t == "partOfSpeech") trm.POS = PartOfSpeech.Adjective; break;
											case "adverb": if (t == "partOfSpeech") trm.POS = PartOfSpeech.Adverb; break;
											case "noun": if (t == "partOfSpeech") trm.POS = PartOfSpeech.Noun; break;
											case "preposition": if (t == "partOfSpeech") trm.POS = PartOfSpeech.Preposition; break;
											case "verb": if (t == "partOfSpeech") trm.POS = PartOfSpeech.Verb; break;
										}
										if (t == "abbreviatedForm")
										{
											throw null;
										}
									}
									else if (nstng.Name == "descrip")
									{
										// <descrip type="description">Arma de fuego automática de carga por cinta ...</descrip>
										trm.Dsc = nstng.InnerText;
									}
									else if (nstng.Name == "transacGrp")
									{
										// <transacGrp>
										//    <transac type="transactionType">origination</transac>
										//    <transacNote>...</transacNote>
										//    <date>2016-12-10T10:51:28-06:00</date>
										//   </transacGrp>
										XmlNode tn = nstng.SelectSingleNode("transac");
										// An origination transaction sets the creator and creation
										// date, a modification sets the changer and change date,
										// and dates are parsed with exPrsDT.
										if (tn.Attributes["type"].Value == "transactionType" && tn.InnerText == "origination")
										{
											trm.CreateUser = nstng.SelectSingleNode("transacNote").InnerText;
											trm.CreateDate = nstng.SelectSingleNode("date").InnerText.exPrsDT();
										}
										else if (tn.Attributes["type"].Value == "transactionType" && tn.InnerText == "modification")
										{
											trm.ChangeUser = nstng.SelectSingleNode("transacNote").InnerText;
											trm.ChangeDate = nstng.SelectSingleNode("date").InnerText.exPrsDT();
										}
									}
								}
							// A UID already seen in this import is reconsidered only when the new
							// copy changed after the export date. External always takes it,
							// Internal takes it when the earlier copy is not newer than the
							// export, and LastChanged takes the newer change date. Manual takes it
							// without asking when the earlier copy predates the export and asks
							// the user when it is later; an exactly equal date takes neither
							// branch.
							if (imports.ContainsKey(trm.UID))
							{
								if (trm.ChangeDate > exportdate)
								{
									TrmIF trmvor = imports[trm.UID];
									string question = string.Format(ExLngTxts.ExlngDefTxt("Terminology.ImportTermYesNo"),
										trmvor.Txt, trmvor.Typ, trmvor.Cul.Name, trmvor.Cat, trmvor.POS,
										trm.Txt, trm.Typ, trm.Cul.Name, trm.Cat, trm.POS);
									if (importmode == ImportModes.External
									|| importmode == ImportModes.Internal && trmvor.ChangeDate <= exportdate
									|| importmode == ImportModes.LastChanged && trm.ChangeDate > trmvor.ChangeDate
									|| importmode == ImportModes.Manual && trmvor.ChangeDate < exportdate
									|| importmode == ImportModes.Manual && trmvor.ChangeDate > exportdate && MessageBox.Show(question, "", MessageBoxButtons.YesNo) == DialogResult.Yes)
									{
										updTrmSrc_(trm);
									}
								}
							}
							else
							{
								// A first-seen UID is recorded, inserted in the database, attached
								// to its relation (built from the entry id with an empty comment
								// when not cached) and added to the in-memory collection.
								imports.Add(trm.UID, trm);
								addTrmSrc_(trm);
								trm.rel = imprels.ContainsKey(relid) ? imprels[relid] : TermRelFac.I.FromDB(TC, relid, "");
								TC.AddTrm(trm);
							}
							}
						}
					}
					// Reached only after every entry is processed, so an exception anywhere in the
					// walk leaves SetSuccess uncalled.
					ctdba.SetSuccess();
				}
				catch (Exception)
				{
					throw;
				}
			}
		}


		public override void AddTrmSrc(PrgSinkIF ps, List<string> newWrds, Cul src)
		{
			using (beginTA())
			{
				base.AddTrmSrc(ps, newWrds, src);
				ctdba.SetSuccess();
			}
		}
		#endregion
	}
}
