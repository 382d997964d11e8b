/*
 * Models roles and their permission flags as loaded from database rows. Each flag in RoleFlags is
 * a nullable bool, where null means the source gave no value; ConvertToBoolean turns DBNull into
 * that null. The loaders fill groups of flags from a DbDataReader or a DataRow. Every loader
 * except FromReaderRWCan1 ends with fromADmin, which turns every flag true when IsAdmin is true,
 * so that step must stay last. AddRights merges two flag sets: null defers to the other side, and
 * two values are ANDed.
 */
using System;
namespace Telvinia.Data.Base {
  [Serializable]
  public class Role: DBObject {
    /// <summary>
    /// Chains to the full constructor, so Flags is never null, even for an empty role.
    /// </summary>
    public Role()
      : this(Guid.Empty, String.Empty, String.Empty) {
    }
    public Role(Guid id, string rolename, string desc)
      : base() {
      this.Flags = new RoleFlags();
      this.Id = id;
      this.RoleName = rolename;
      this.Description = desc;
    }

    /// <summary>
    /// Reads the base role from the reader's current row. An empty Guid stands for no base role and
    /// gets a fixed placeholder name instead of the baserolename column.
    /// </summary>
    public void ReadBaseRole(System.Data.Common.DbDataReader dr) {
      this.BaseRoleId = dr["baseroleid"].ToGuid();
      if (this.BaseRoleId == Guid.Empty) {
        this.BaseRoleName = "keine";
      } else {
        this.BaseRoleName = dr["baserolename"].ToString();
      }
    }

    public Guid Id {
      get;
      set;
    }
    public string RoleName {
      get;
      set;
    }
    public string Description {
      get;
      set;
    }
    public Guid BaseRoleId {
      get;
      set;
    }
    public string BaseRoleName {
      get;
      private set;
    }
    public Guid TaskId {
      get;
      set;
    }
    public Guid ProjectId {
      get;
      set;
    }
    /// <summary>
    /// The setter is private, so callers change permissions by mutating this instance, for example
    /// through FromReader or FromTemplate, not by replacing it.
    /// </summary>
    public RoleFlags Flags {
      get;
      private set;
    }
  }

  public class RoleFlags {
    /// <summary>
    /// Copies all eighteen flags from t, six directly and twelve through SetRightsC2RW, then
    /// applies the admin rule to the copied IsAdmin.
    /// </summary>
    public void FromTemplate(RoleFlags t) {
      this.IsAdmin = t.IsAdmin;
      this.CanSeeProjects = t.CanSeeProjects;
      this.CanCreateProjects = t.CanCreateProjects;
      this.CanAdminRoles = t.CanAdminRoles;
      this.CanAdminUsers = t.CanAdminUsers;
      this.CanSeeOtherTasks = t.CanSeeOtherTasks;
      SetRightsC2RW(t);
      fromADmin();
    }
    /// <summary>
    /// Combines each of the eighteen flags with ANDOPERATION. For example, true with null stays
    /// true, and true with false becomes false. Unlike the loaders, it does not apply the admin
    /// rule afterwards.
    /// </summary>
    public void AddRights(RoleFlags o) {
      this.IsAdmin =ANDOPERATION( this.IsAdmin, o.IsAdmin);
      this.CanSeeProjects = ANDOPERATION(this.CanSeeProjects, o.CanSeeProjects);
      this.CanCreateProjects = ANDOPERATION(this.CanCreateProjects, o.CanCreateProjects);
      this.CanAdminRoles = ANDOPERATION(this.CanAdminRoles, o.CanAdminRoles);
      this.CanAdminUsers = ANDOPERATION(this.CanAdminUsers, o.CanAdminUsers);
      this.CanSeeOtherTasks = ANDOPERATION(this.CanSeeOtherTasks, o.CanSeeOtherTasks);
      this.CanSeeProject = ANDOPERATION(this.CanSeeProject, o.CanSeeProject);
      this.CanCreateTasks = ANDOPERATION(this.CanCreateTasks, o.CanCreateTasks);
      this.CanAssignTasks = ANDOPERATION(this.CanAssignTasks, o.CanAssignTasks);
      this.CanEditProject = ANDOPERATION(this.CanEditProject, o.CanEditProject);
      this.TransR = ANDOPERATION(this.TransR, o.TransR);
      this.TransW = ANDOPERATION(this.TransW, o.TransW);
      this.TermR = ANDOPERATION(this.TermR, o.TermR);
      this.TermW = ANDOPERATION(this.TermW, o.TermW);
      this.TmR = ANDOPERATION(this.TmR, o.TmR);
      this.TmW = ANDOPERATION(this.TmW, o.TmW);
      this.StateR = ANDOPERATION(this.StateR, o.StateR);
      this.StateW = ANDOPERATION(this.StateW, o.StateW);
    }
    /// <summary>
    /// Copies only the twelve project-level flags, which are the four Can flags and the eight
    /// read/write flags. The six global flags keep their values.
    /// </summary>
    public void SetRightsC2RW(RoleFlags userrole) {
      this.CanSeeProject = userrole.CanSeeProject;
      this.CanCreateTasks = userrole.CanCreateTasks;
      this.CanAssignTasks = userrole.CanAssignTasks;
      this.CanEditProject = userrole.CanEditProject;
      this.TransR = userrole.TransR;
      this.TransW = userrole.TransW;
      this.TermR = userrole.TermR;
      this.TermW = userrole.TermW;
      this.TmR = userrole.TmR;
      this.TmW = userrole.TmW;
      this.StateR = userrole.StateR;
      this.StateW = userrole.StateW;
    }

    /// <summary>
    /// DBNull becomes null. Anything else goes through Convert.ToBoolean, which throws
    /// FormatException or InvalidCastException for values it cannot convert.
    /// </summary>
    private static bool? ConvertToBoolean(object value) {
      bool? result = null;
      if (!(value is System.DBNull)) {
        result = Convert.ToBoolean(value);
      }
      return result;
    }
    /// <summary>
    /// Null acts as no value: null with null gives null, one null yields the other side, and two
    /// values give their logical AND.
    /// </summary>
    private bool? ANDOPERATION(bool? r1, bool? r2) {
      if (r1 == null && r2 == null) {
        return null;
      } else if (r1 == null) {
        return r2;
      } else if (r2 == null) {
        return r1;
      } else return r1.Value && r2.Value;
    }
    /// <summary>
    /// Sets every one of the eighteen flags to true; fromADmin calls this for administrators.
    /// </summary>
    public void FromTrue() {
      this.IsAdmin = this.CanSeeProjects=this.CanCreateProjects = this.CanAdminRoles = this.CanAdminUsers
        = this.CanSeeOtherTasks= this.CanCreateTasks = this.CanAssignTasks = this.CanSeeProject = this.CanEditProject =
        this.TransR = this.TransW = this.TermR = this.TermW = this.TmR = this.TmW = this.StateR = this.StateW = true;
    }
    /// <summary>
    /// Reads the eight read/write flags from the default_ columns. A missing column makes the
    /// reader indexer throw.
    /// </summary>
    public void FromReaderRW(System.Data.Common.DbDataReader dr) {
      this.TransR = ConvertToBoolean(dr["default_translation_r"]);
      this.TransW = ConvertToBoolean(dr["default_translation_w"]);
      this.TermR = ConvertToBoolean(dr["default_term_r"]);
      this.TermW = ConvertToBoolean(dr["default_term_w"]);
      this.TmR = ConvertToBoolean(dr["default_tm_r"]);
      this.TmW = ConvertToBoolean(dr["default_tm_w"]);
      this.StateR = ConvertToBoolean(dr["default_state_r"]);
      this.StateW = ConvertToBoolean(dr["default_state_w"]);
    }
    public void FromReaderCanB(System.Data.Common.DbDataReader dr) {
      this.CanCreateTasks = ConvertToBoolean(dr["default_cancreatetasks"]);
      this.CanAssignTasks = ConvertToBoolean(dr["default_canassigntasks"]);
      this.CanSeeProject = ConvertToBoolean(dr["default_canseeproject"]);
      this.CanEditProject = ConvertToBoolean(dr["default_caneditproject"]);
    }

    /// <summary>
    /// Loads the Can and read/write defaults but neither the global flags nor the admin rule, so
    /// IsAdmin and the other global flags keep their previous values.
    /// </summary>
    public void FromReaderRWCan1(System.Data.Common.DbDataReader dr) {
      FromReaderCanB(dr);
      FromReaderRW(dr);
    }

    private void FromReaderCanA(System.Data.Common.DbDataReader dr) {
      this.IsAdmin =  ConvertToBoolean(dr["isadmin"]);
      this.CanSeeProjects = ConvertToBoolean(dr["canseeprojects"]);
      this.CanCreateProjects = ConvertToBoolean(dr["cancreateprojects"]);
      this.CanAdminRoles = ConvertToBoolean(dr["canadminroles"]);
      this.CanAdminUsers = ConvertToBoolean(dr["canadminusers"]);
      this.CanSeeOtherTasks = ConvertToBoolean(dr["canseeothertasks"]);
    }
    /// <summary>
    /// Loads the global and Can flags, then applies the admin rule. The eight read/write flags
    /// change only when IsAdmin is true, and then they all become true.
    /// </summary>
    public void FromReaderCanAB(System.Data.Common.DbDataReader dr) {
      FromReaderCanA(dr);
      FromReaderCanB(dr);
      fromADmin();
    }

    /// <summary>
    /// A null IsAdmin is treated like false and leaves the flags as loaded.
    /// </summary>
    private void fromADmin() {
      if(this.IsAdmin!=null) {
        if( this.IsAdmin.Value ) {
          FromTrue();
        }
      }
    }

    /// <summary>
    /// Loads all eighteen flags from the reader's current row, then applies the admin rule; FromRow
    /// does the same for a DataRow.
    /// </summary>
    public void FromReader(System.Data.Common.DbDataReader dr) {
      FromReaderCanA(dr);
      FromReaderCanB(dr);
      FromReaderRW(dr);
      fromADmin();
    }

    public void FromRow(System.Data.DataRow row ) {
      FromRowCanA(row);
      FromRowCanB(row);
      FromRowRW(row);
      fromADmin();
    }

    /// <summary>
    /// Reads five global flags. canseeothertasks is read in FromRowCanB instead, so FromRow still
    /// covers the same columns as FromReader.
    /// </summary>
    private void FromRowCanA(System.Data.DataRow row) {
      this.IsAdmin = ConvertToBoolean(row["isadmin"]);
      this.CanSeeProjects = ConvertToBoolean(row["canseeprojects"]);
      this.CanCreateProjects = ConvertToBoolean(row["cancreateprojects"]);
      this.CanAdminRoles = ConvertToBoolean(row["canadminroles"]);
      this.CanAdminUsers = ConvertToBoolean(row["canadminusers"]);
    }

    private void FromRowCanB(System.Data.DataRow row) {
      this.CanSeeOtherTasks = ConvertToBoolean(row["canseeothertasks"]);
      this.CanSeeProject = ConvertToBoolean(row["default_canseeproject"]);
      this.CanCreateTasks = ConvertToBoolean(row["default_cancreatetasks"]);
      this.CanAssignTasks = ConvertToBoolean(row["default_canassigntasks"]);
      this.CanEditProject = ConvertToBoolean(row["default_caneditproject"]);
    }

    private void FromRowRW(System.Data.DataRow row) {
      this.TransR = ConvertToBoolean(row["default_translation_r"]);
      this.TransW = ConvertToBoolean(row["default_translation_w"]);
      this.TermR = ConvertToBoolean(row["default_term_r"]);
      this.TermW = ConvertToBoolean(row["default_term_w"]);
      this.TmR = ConvertToBoolean(row["default_tm_r"]);
      this.TmW = ConvertToBoolean(row["default_tm_w"]);
      this.StateR = ConvertToBoolean(row["default_state_r"]);
      this.StateW = ConvertToBoolean(row["default_state_w"]);
    }

    public bool? IsAdmin {
      get;
      set;
    }
    public bool? CanSeeProjects {
      get;
      set;
    }
    public bool? CanCreateProjects {
      get;
      set;
    }
    public bool? CanAdminRoles {
      get;
      set;
    }
    public bool? CanAdminUsers {
      get;
      set;
    }
    public bool? CanSeeOtherTasks {
      get;
      set;
    }
    public bool? CanCreateTasks {
      get;
      set;
    }
    public bool? CanAssignTasks {
      get;
      set;
    }
    public bool? CanSeeProject {
      get;
      set;
    }
    public bool? CanEditProject {
      get;
      set;
    }
    public bool? TransR {
      get;
      set;
    }
    public bool? TransW {
      get;
      set;
    }
    public bool? TermR {
      get;
      set;
    }
    public bool? TermW {
      get;
      set;
    }
    public bool? TmR {
      get;
      set;
    }
    public bool? TmW {
      get;
      set;
    }
    public bool? StateR {
      get;
      set;
    }
    public bool? StateW {
      get;
      set;
    }
  }

  [Serializable]
  public class Template: DBObject {
    public Template() { }
    public Template(Guid id, string name, string description) : this() {
      this.Id = id;
      this.Name = name;
      this.Description = description;
    }
    public Guid Id {
      get;
      set;
    }
    public string Name {
      get;
      set;
    }
    public string Description {
      get;
      set;
    }
  }

  [Serializable]
  public class TemplateTask: DBObject {
    /// <summary>
    /// TemplateTask has no parameterless constructor, so every instance is built with all four
    /// values.
    /// </summary>
    public TemplateTask(Guid id, Guid taskdefinitionid, string taskname, double taskduration)
      : base() {
      this.Id = id;
      this.TaskDefinitionId = taskdefinitionid;
      this.TaskName = taskname;
      this.TaskDuration = taskduration;
    }
    public Guid Id {
      get;
      set;
    }
    public Guid TaskDefinitionId {
      get;
      set;
    }
    public string TaskName {
      get;
      set;
    }
    public double TaskDuration {
      get;
      set;
    }

  }
}
