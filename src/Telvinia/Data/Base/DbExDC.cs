/*
 * Holds database connection and version records, plus language and language-pair records. A
 * Database keeps a stored name of the form trans_<name>_V<n>. Databasename strips that wrapping
 * for display, and the Version setter rebuilds it, so the two stay in step. Equality and FullName
 * use the stripped name, server, port and version, not Id.
 */
using System;
using System.Collections.Generic;

namespace Telvinia.Data.Base {
  [Serializable]
  public class Database: DBObject, ICloneable, IEquatable<Database> {
    public Database() { }

    public Guid Id {
      get; set;
    }
    public string _databasename {
      get;private set;
    }
    /// <summary>
    /// Strips a leading trans_ and a trailing _V followed by digits. For example, trans_A_B_V12
    /// becomes A_B_V12 and then A_B, cutting at the last underscore. A name with neither part comes
    /// back unchanged. _databasename must already be set, which only the parameterised constructors
    /// and the Version setter do.
    /// </summary>
    public string Databasename {
      get {
        string dbname = _databasename;
        if (dbname.StartsWith("trans_")) {
          dbname = dbname.Substring(6);
        }
        var m = System.Text.RegularExpressions.Regex.Match(dbname, @"_V\d+$");
        if (m.Success) {
          dbname = dbname.Remove(dbname.LastIndexOf('_'));
        }
        return dbname;
      }
    }

    public string DatabasenameVersion {
      get { return Databasename + " V" + _version; }
    }
    public string DatabasenameInternal {
      get; set;
    }
    public string Server {
      get; set;
    }
    public int Port {
      get; set;
    }
    public ServerPort ServerPort {
      get {return new ServerPort(Server, Port);}
    }
    public string FullName {
      get { return string.Format("{0}@{1}:{2} Version {3}", Databasename, Server, Port, _version); }
    }

    public int _version { get; private set; }
    public Guid ProjectId {
      get;
      set;
    }
    public int Version {
      get {
        return _version;
      }
      // Rewrites _databasename from the stripped name. Setting Version 4 on trans_Sales_V3 gives
      // trans_Sales_V4, and a plain Sales gains the trans_ prefix.
      set {
        _version = value;
        _databasename = string.Format("{0}{1}_V{2}", "trans_", Databasename, _version);
      }
    }
    public string VersionText {
      get;
      set;
    }
    public Guid PreviousVersionId {
      get;set;
    }
    public Guid NextVersionId {
      get;set;
    }

    public Database(Guid id, string dbname, string server, int port,Guid projectid, int version, string versiontext, Guid previousversionid, Guid nextversionid) 
      :this(id,dbname,new ServerPort(server,port),projectid,version,versiontext,previousversionid,nextversionid) {
    }

    public Database(Guid id, string dbname, ServerPort sp, Guid projectid, int version, string versiontext, Guid previousversionid, Guid nextversionid) {
      this.Id = id;
      this.DatabasenameInternal = dbname;
      this._databasename = dbname;
      this.Server = sp.Server;
      this.Port = sp.Port;
      this.ProjectId = projectid;
      this._version = version;
      this.VersionText = versiontext;
      this.PreviousVersionId = previousversionid;
      this.NextVersionId = nextversionid;
    }

    /// <summary>
    /// Rebuilds the record from DatabasenameInternal, the name passed at construction, together
    /// with the current _version and a fresh ServerPort.
    /// </summary>
    public object Clone() {
      return new Database(Id,DatabasenameInternal,ServerPort,ProjectId,_version,VersionText,PreviousVersionId,NextVersionId);
    }

    /// <summary>
    /// Ignores Id, ProjectId and the version links. Two records with different prefixes but the
    /// same stripped name, server, port and version count as equal.
    /// </summary>
    public bool Equals(Database other) {
      return (Databasename == other.Databasename) && (Server == other.Server) && (Port == other.Port) && (_version == other.Version);
    }
  }
  public class Language: DBObject {
    public Language() {
    }
    public Language(Guid id, string culture, string fullname) {
      this.Id= id;
      this.LanguageISO = culture;
      this.LanguageFull = fullname;
    }
    public Guid Id {
      get;
      set;
    }
    public string LanguageFull { get; private set; }
    public string LanguageISO { get; private set; }
  }
  [Serializable]
  public class LanguagePair: DBObject {
    public Guid Id {
      get;
      set;
    }
    public Guid SourceLanguageId {
      get;
      set;
    }
    public Guid TargetLanguageId {
      get;
      set;
    }

    public LanguagePair() { }
    public LanguagePair(Guid id, Guid srclangid, Guid tgtlangid) {
      this.Id = id;
      this.SourceLanguageId = srclangid;
      this.TargetLanguageId = tgtlangid;
    }
  }
}
