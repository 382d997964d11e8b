/*
 * Creates the PostgreSQL meta_info database with its four info tables, and lists per-database
 * metadata for translation memories, terminologies and translations. CreAll connects to the
 * postgres database to create meta_info, then connects to meta_info and builds the tables in one
 * transaction, dropping the new database if that fails. The list methods take database names from
 * the master interface and pair each with its row in meta_info's tbl_info, falling back to a
 * name-only entry when no row matches. getTMMetaDatasViaDB instead opens each translation memory
 * and reads its counts and its own tbl_info directly.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.DbFactory
{
  public class AdaDBMetaInfo : Adabase
  {
    public static readonly AdaDBMetaInfo I = new AdaDBMetaInfo();

    /// <summary>
    /// Name of the metadata database; CreDB and DropDB write the same name literally in their SQL,
    /// so a change here must be made there too.
    /// </summary>
    public const string METAINFO = "meta_info";
    
    /// <summary>
    /// The first factory targets the postgres database because PostgreSQL cannot create a database
    /// from a connection to that same database. If opening meta_info or building any table throws,
    /// meta_info is dropped through that first factory and the exception is rethrown.
    /// </summary>
    public void CreAll(DBAccess crd)
    {
      DbFacIF fac0 = DBFacFac.PrvPG(crd, "postgres", false);
      CreDB(fac0);
      try
      {
         DbFacIF fac = DBFacFac.PrvPG(crd, METAINFO, false);
         CreTblsMI(fac);
      }
      catch (Exception)
      {
        DropDB(fac0);
        throw;
      }
    }
    
  
    /// <summary>
    /// All four sequences and tables share one transaction; PostgreSQL DDL is transactional, so
    /// when any step throws, disposing the uncommitted transaction leaves none of them behind.
    /// </summary>
    public void CreTblsMI(DbFacIF dbf)
    {
      using (DbTransaction dba = dbf.OpenConnection(false).BeginTransaction())
      {
        CreTblMI1(dba);
        CreTblMI2(dba);
        CreTblMI3(dba);
        CreTblMI4(dba);
        dba.Commit();
      }
    }
    
    #region GetMetaDatas
    /// <summary>
    /// Each listed name gets the "tm_" prefix to form the database name, and each factory is
    /// disposed after its single read. The progress sink advances once, before the loop. An
    /// exception from any one database ends the whole call.
    /// </summary>
    public List<TMMetaData> getTMMetaDatasViaDB(TEMasterDBIF tem, PrgSinkIF ps)
    {
      List<TMMetaData> res = new List<TMMetaData>();
      ps.Reset("Getting Database List");
      List<string> dbNames = tem.GetDatabaseList(EnumTelviniaDBType.TranslationMemory);
      ps.Reset("Loading metadata", dbNames.Count);
      ps.Inc();
      foreach (string dbName in dbNames)
               {
                 using (DbFacIF fac = ExtTEMasterDBIF.GetTelviniaDbFactory(tem, "tm_" + dbName))
                   res.Add(getTMMetaDataViaDB(fac, ps));
               }
      return res;
    }

    /// <summary>
    /// Counts all entries and those flagged istemporary, then reads the first tbl_info row; with
    /// 120 entries of which 5 are temporary, the result carries 120 and 5. Both counts are narrowed
    /// to int. If tbl_info has no row, the method throws instead of returning.
    /// </summary>
    TMMetaData getTMMetaDataViaDB(DbFacIF fac, PrgSinkIF ps)
    {
      using (DbConnection dbc = fac.OpenConnection(false))
      {
          long lsa = ExtDB.ExCmdReadLong(dbc, "select count(*) from tbl_tm_entries");
          long tmps = ExtDB.ExCmdReadLong(dbc, "select count(*) from tbl_tm_entries where istemporary");
          using (DbCommand cmd = ExtDB.CreateCommand(dbc, "select version, languages, createdate, changedate from tbl_info"))
            using (DbDataReader dr = cmd.ExecuteReader())
            {
              if (dr.Read())
                return new TMMetaData(fac.DBWithoutPrefix, (int)dr["version"], CulFac.FromIETF(dr["languages"] as string, false), (DateTime)dr["createdate"], (DateTime)dr["changedate"], (int)lsa, (int)tmps);
              else throw null;
            }
      }
    }



    /// <summary>
    /// Order and membership follow the master's database list, not tbl_info. A database without a
    /// 'tm' row gets a name-only entry, and rows for databases missing from the list are left out.
    /// For example, list [a, b] with only a in tbl_info gives [a's row, name-only b].
    /// </summary>
    public List<MetaDataBaseSelect> getTMMetaDatas(TEMasterDBIF tem, PrgSinkIF ps)
    {
      List<string> dbNames = tem.GetDatabaseList(EnumTelviniaDBType.TranslationMemory);
      Dictionary<string, MetaDataTMSelect> mds = getTMMetaDatasViaMetaInfo(tem, ps).ExExpandValsNrm(p => p.Name);
      return dbNames.Select(p => mds.ContainsKey(p) ? mds[p] : new MetaDataTMSelect(p)).ToList().Cast<MetaDataBaseSelect>().ToList();
    }

    /// <summary>
    /// Returns an empty list when meta_info does not exist. Any exception while reading is caught,
    /// and the rows read before it are returned, so the caller falls back to name-only entries for
    /// the rest.
    /// </summary>
    List<MetaDataTMSelect> getTMMetaDatasViaMetaInfo(TEMasterDBIF tem, PrgSinkIF ps)
    {
      List<MetaDataTMSelect> res = new List<MetaDataTMSelect>();
      ps.Reset("Getting Database List");
      try
      {
        if (tem.DatabaseExists(METAINFO))
         using(DbFacIF fac = ExtTEMasterDBIF.GetTelviniaDbFactoryMETA(tem))
          using (DbConnection dbc = fac.OpenConnection(false))
            using (DbCommand cmd = ExtDB.CreateCommand(dbc, "select * from tbl_info where dbtype='tm'"))
              using (DbDataReader dr = cmd.ExecuteReader())
                while (dr.Read())
                {
                  // version and quantitytext are cast directly to int, so a NULL in either column
                  // throws here and ends the list at this row.
                  res.Add(new MetaDataTMSelect((string)dr["dbname"], (int)dr["version"], dr.ReadCreChgUsrDate(), (int)dr["quantitytext"]));
                  ps.Inc();
                }
      }
      catch(Exception)
      {
      }
      return res;
    }

    /// <summary>
    /// Uses the same merge as getTMMetaDatas, for terminology databases and tbl_info rows with
    /// dbtype 'term'.
    /// </summary>
    public List<MetaDataTermiSelect> getMetaDataTermis(TEMasterDBIF tem, PrgSinkIF ps)
    {
      List<string> dbNames = tem.GetDatabaseList(EnumTelviniaDBType.Terminology);
      Dictionary<string, MetaDataTermiSelect> mds = getMetaDataTermisViaMetaInfo(tem, ps).ExExpandValsNrm(p => p.Name);
      return dbNames.Select(p => mds.ContainsKey(p) ? mds[p] : new MetaDataTermiSelect(p)).ToList();
    }

    List<MetaDataTermiSelect> getMetaDataTermisViaMetaInfo(TEMasterDBIF tem, PrgSinkIF ps)
    {
      List<MetaDataTermiSelect> res = new List<MetaDataTermiSelect>();
      ps.Reset("Getting Database List");
      try
      {
        if (tem.DatabaseExists(METAINFO))
          using(DbFacIF fac = ExtTEMasterDBIF.GetTelviniaDbFactoryMETA(tem))
          using (DbConnection dbc = fac.OpenConnection(false))           
           using (DbCommand cmd = ExtDB.CreateCommand(dbc, "select * from tbl_info where dbtype='term'"))
              using (DbDataReader dr = cmd.ExecuteReader())
                while (dr.Read())
                {
                  // Unlike the translation-memory read, languages is parsed here from IETF tags
                  // into cultures.
                  res.Add(new MetaDataTermiSelect((string)dr["dbname"], (int)dr["version"], CulFac.FromIETF((string)dr["languages"], false), dr.ReadCreChgUsrDate(), (int)dr["quantitytext"]));
                  ps.Inc();
                }
      }
      catch (Exception)
      {
      }
      return res;
    }
    
    /// <summary>
    /// Uses the same merge for translation databases, reached through the session's master
    /// interface. No progress is reported.
    /// </summary>
    public List<MetaDataTrnSelect> getMetaDataTrns(SessionIF s)
    {
      List<string> dbNames = s.TEMaster.GetDatabaseList(EnumTelviniaDBType.Translation);
      Dictionary<string, MetaDataTrnSelect> mds = getMetaDataTrnsviaMetaInfo(s).ExExpandValsNrm(p => p.Name);
      return dbNames.Select(p => mds.ContainsKey(p) ? mds[p] : new MetaDataTrnSelect(p)).ToList();
    }

    List<MetaDataTrnSelect> getMetaDataTrnsviaMetaInfo(SessionIF s)
    {
      List<MetaDataTrnSelect> res = new List<MetaDataTrnSelect>();
      try
      {
        if (s.TEMaster.DatabaseExists(METAINFO))
         using(DbFacIF fac = ExtTEMasterDBIF.GetTelviniaDbFactoryMETA(s.TEMaster))
          using (DbConnection dbc = fac.OpenConnection(false))
          using (DbCommand cmd = ExtDB.CreateCommand(dbc, "select * from tbl_info where dbtype='trans'"))
            using (DbDataReader dr = cmd.ExecuteReader())
              while (dr.Read())
                res.Add(new MetaDataTrnSelect((string)dr["dbname"], (int)dr["version"], dr.ReadCreChgUsrDate(), (int)dr["quantitytext"], (string)dr["projektnr"], (string)dr["orgname"],
                  (bool)dr["statefinished"], (string)dr["languages"], (string)dr["projecttype"]));
      }
      catch (Exception)
      {
      }
      return res;
    }

    #endregion GetMetaDatas

    
    /// <summary>
    /// Must run on a connection to a database other than meta_info, as CreAll does with its
    /// postgres factory.
    /// </summary>
    public void CreDB(DbFacIF f)
    {
      ExtDB.exNon(f, "create database meta_info");
    }

    public void DropDB(DbFacIF f)
    {
      ExtDB.exNon(f, "drop database meta_info");
    }



    /// <summary>
    /// tbl_info holds one row per database. The list methods filter it by dbtype 'tm', 'term' or
    /// 'trans' and read dbname, version, quantitytext and further per-type columns.
    /// </summary>
    public void CreTblMI1(DbTransaction dba)
    {
      string ddl = @"
Create sequence tbl_info_infoid_seq;
CREATE TABLE tbl_info
(
  infoid integer NOT NULL DEFAULT nextval('tbl_info_infoid_seq'::regclass),
  dbtype character varying(255),
  dbname character varying(255),
  kundennr character varying(6),
  orgname character varying(255),
  statefinished boolean DEFAULT false,
  art character varying(255),
  projektnr character varying(20),
  languages character varying(1024),
  projecttype character varying(1024),
  quantitytext integer,
  quantitytextnet integer,
  culture character varying(10000),
  term character varying(255),
  tm character varying(255),
  version integer,
  createdate timestamp with time zone,
  changedate timestamp with time zone,
  createusr character varying(255),
  changeusr character varying(255),
  dailyexportto character varying(255),
  CONSTRAINT tbl_info_pkey PRIMARY KEY (infoid)
)";
      ExtDB.exNon(dba, ddl);
    }

    /// <summary>
    /// tbl_refinfo pairs two database names, plus a server for the second one, under a reference
    /// type.
    /// </summary>
    public void CreTblMI2(DbTransaction dba)
    {
      string ddl = @"
Create sequence tbl_refinfo_refinfoid_seq;
CREATE TABLE public.tbl_refinfo
(
  refinfoid integer NOT NULL DEFAULT nextval('tbl_refinfo_refinfoid_seq'::regclass),
  dbname1 character varying(255),
  dbname2 character varying(255),
  dbserver2 character varying(255),
  reftype character varying(255),
  createdate timestamp with time zone,
  changedate timestamp with time zone,
  createusr character varying(255),
  changeusr character varying(255),
  CONSTRAINT tbl_refinfo_pkey PRIMARY KEY (refinfoid)
)";
      ExtDB.exNon(dba, ddl);
    }

    /// <summary>
    /// Has the same columns as tbl_info, but its own sequence and primary-key name. PostgreSQL
    /// needs constraint index names to be unique within a schema, so the names cannot be reused.
    /// </summary>
    public void CreTblMI3(DbTransaction dba)
    {
      string ddl = @"
Create sequence tmp_tbl_info_infoid_seq;
CREATE TABLE tmp_tbl_info
(
  infoid integer NOT NULL DEFAULT nextval('tmp_tbl_info_infoid_seq'::regclass),
  dbtype character varying(255),
  dbname character varying(255),
  kundennr character varying(6),
  orgname character varying(255),
  statefinished boolean DEFAULT false,
  art character varying(255),
  projektnr character varying(20),
  languages character varying(1024),
  projecttype character varying(1024),
  quantitytext integer,
  quantitytextnet integer,
  culture character varying(10000),
  term character varying(255),
  tm character varying(255),
  version integer,
  createdate timestamp with time zone,
  changedate timestamp with time zone,
  createusr character varying(255),
  changeusr character varying(255),
  dailyexportto character varying(255),
  CONSTRAINT tmp_tbl_info_pkey PRIMARY KEY (infoid)
)";
      ExtDB.exNon(dba, ddl);
    }

    /// <summary>
    /// Mirrors tbl_refinfo, with its own sequence and primary-key name for the same reason as
    /// tmp_tbl_info.
    /// </summary>
    public void CreTblMI4(DbTransaction dba)
    {
      string ddl = @"

Create sequence tmp_tbl_refinfo_refinfoid_seq;
CREATE TABLE public.tmp_tbl_refinfo
(
  refinfoid integer NOT NULL DEFAULT nextval('tmp_tbl_refinfo_refinfoid_seq'::regclass),
  dbname1 character varying(255),
  dbname2 character varying(255),
  dbserver2 character varying(255),
  reftype character varying(255),
  createdate timestamp with time zone,
  changedate timestamp with time zone,
  createusr character varying(255),
  changeusr character varying(255),
  CONSTRAINT tmp_tbl_refinfo_pkey PRIMARY KEY (refinfoid)
)";
      ExtDB.exNon(dba, ddl);
    }

  }
}
