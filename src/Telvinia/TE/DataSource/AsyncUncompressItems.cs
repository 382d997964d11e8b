/*
 * Expands one compressed entry back into its separate rows inside a single database transaction,
 * run as a background work item whose Run2 stores the rows in both the work arguments and Result.
 * AsyncUncompressItems2 looks up the compression ID for id and finds the representative row in the
 * in-memory table. It loads the member rows, by compression ID when all is set and otherwise by
 * id, then rewrites their stored IDs and translations and records the representative as
 * uncompressed. It commits, and only then inserts the new rows into Tbl directly below the
 * representative. On any exception it rolls back, logs, shows a message and returns an empty list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Telvinia.Component;
using Telvinia.DbFactory;
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource
{
      public class AsyncUncompressItems : BWEventHandlerEmpty
      {
            /// <summary>
            /// When true, rows are fetched and re-keyed by compression ID; when false, by id.
            /// </summary>
            bool all;
            public AsyncUncompressItems(TEMasterDBIF tem,DbFacIF dbf, DSDBIF ds, ColDefGrp cds, int id, bool all)
            {
                  this.ds = ds; this.dbf = dbf;this.cds = cds;this.id = id;
                  this.all = all;
                  this.tem = tem;
            }

            TEMasterDBIF tem { get; }
            public DSDBIF ds { get; }
            public DbFacIF dbf { get; }
            public CulPair cp => ds.EffCuls;
            public ColDefGrp cds { get; }
            public Dictionary<string,int> ietfToindex => ds.CulCol.getIETFToIndex();

            public DataTable Tbl => ds.Tbl;
            public int id { get; }

            public List<DataRow> Result { get; private set; }

            public override void Run2(WorkArgs wa)
            {
                  wa.Result = Result = AsyncUncompressItems2(wa.ps);
            }

            /// <summary>
            /// True when the last run produced at least one row; only meaningful after Run2 has set
            /// Result.
            /// </summary>
            public bool NewRowCount => Result.Count > 0;
            public int CmprIDToRowNo(int repID) => IDToRowNo(Tbl, repID);
            /// <summary>
            /// Linear scan that returns the index of the first row whose transaction ID equals
            /// repID, or int.MinValue when no row matches.
            /// </summary>
            public static int  IDToRowNo( DataTable tbl, int repID)
            {
                  for (int i = 0; i < tbl.Rows.Count; i++)
                        if (tbl.Rows[i].getTrnID().Equals(repID)) return i;
                  return int.MinValue;
            }

            List<DataRow> getNewRows(System.Data.Common.DbTransaction dba, int repID)
            {
                  if (  all  )
                        return  AdaDBDS.I.getNewRowsCID( dbf, dba,  cds, Tbl, AdaDBDS.I.CSSelTrnRowByCmprID(cds, ietfToindex), repID);
                  else
                        return  AdaDBDS.I.getNewRowsID( dbf,dba, cds, ds.CulCol.getIETFToIndex(), Tbl, this.id);
            }

            void updNewRows( System.Data.Common.DbTransaction dba, int repID)
            {
                  if ( all )
                        AdaDBDS.I.UpdCIDToFullIDByCID(  dba,  repID);
                  else
                        AdaDBDS.I .UpdCIDToFullIDByID( dbf, dba, tem.Creds.un, this.id);
            }


            public List<DataRow> AsyncUncompressItems2(PrgSinkIF ps)
            {
                  using (var conn = dbf.OpenConnection(false))
                  {
                        var dba = conn.BeginTransaction();
                        try
                        {
                              int cmprID = AdaDBDS.I.SelCmprID( dbf, dba, id);
                              int rowNoc = CmprIDToRowNo(cmprID);
                              // If no row matches, rowNoc is int.MinValue and this indexer throws,
                              // so the run ends in the catch block with a rollback.
                              var cRow = Tbl.Rows[rowNoc];

                              var UNRows = getNewRows(dba, cmprID);
                              if (ps != null) ps.Reset(UNRows.Count);

                              // Re-keys the rows in the database after they have been read and
                              // before each one is rewritten below, all within dba.
                              updNewRows( dba, cmprID);
                              foreach (var r in UNRows)
                              {
                                    AdaDBDS.I.CmprTransponeTranslation(dbf, dba, cp, r, cmprID);
                                    r.setBelnerenAmb1();r.setUBelneren(true);
                                    AdaDBDS .I.UpdTblTrnFromDSRow( dbf, cp.Tgt.ColNameText.getColSplit() ,tem.Creds.un, this.id, r.getTxtRaw(cp.Tgt));
                                    ps?.Inc();
                              }

                              updRepRow(dba,cRow);
                              dba.Commit();
                              // Rows enter Tbl only after the commit, so a failure leaves the
                              // in-memory table unchanged. With rowNoc 4 and three rows, ins makes
                              // them land at 5, 6 and 7 in their fetched order.
                              int ins = 1;
                              foreach (var r in UNRows)
                                    Tbl.Rows.InsertAt(r, rowNoc + ins++);
                              cRow.setUBelneren( true);
                              return UNRows;
                        }
                        catch (Exception e)
                        {
                              dba.Rollback();
                              ErrorManager.Write("Error AsyncUncompressItems", e);
                              ExTEMessageBoxIF.ActiveUIFB.ShowInfo("WindowCompressionInfo.UncompressError");
                              return new List<DataRow>();
                        }
                  }
            }

            
            void updRepRow( System.Data.Common.DbTransaction dba, DataRow cRow)
            {
                  int trmID = cRow.getTrnIDInt();
                  AdaDBDS.I.CmprInsertUncmpr(dbf, dba, ds.CulCol.Src.Eff, trmID, cRow);
                  if (!cRow.getUBelneren()) AdaDBDS.I.updIsUprTrue(dbf, dba, trmID);
            }

    
      }
}
