/*
 * Decides what a user may do within one task type. Each permission reads one or two flags from
 * User.Flags. A local instance, made only by getDummy, grants every permission without any user.
 * IsSupportedEditState separately limits which edit states the task type accepts.
 */
using System;
using Telvinia.Component;
using static Telvinia.Component.ExtOther;

namespace Telvinia.Data.Base {
  public class TaskRights {
    /// <summary>
    /// Builds a local instance with TaskID Invalid and no User. Because local is true, IsAdmin and
    /// every Can property return true, and IsSupportedEditState falls to its default case and
    /// returns true.
    /// </summary>
    public static TaskRights getDummy() => new TaskRights() { TaskID = TaskType.Invalid, local = true };
    public bool local {get;private set;}
    private TaskRights() { }
    public TaskRights(User user, TaskType taskid) {
      this.local = false;
      this.User = user;
      // A null user makes the constructor throw, so a non-local instance always has a User whose
      // Flags the properties below dereference.
      if (this.User == null) { throw null;}
      // An undefined enum value, such as a cast from an out-of-range integer, becomes
      // TaskType.Invalid.
      this.TaskID = !Enum.IsDefined(typeof(TaskType), taskid) ? TaskType.Invalid : taskid;
      this.TaskType = this.TaskID;
    }
    public TaskType TaskID { get; private set; }

    public User User { get; private set; }


    public TaskType TaskType { get; private set; }

    public bool IsAdmin => local || (User != null && User.Flags.IsAdmin.IsAllowed());

    public bool CanReadTranslation => local || (User != null && User.Flags.TransR.IsAllowed());

    public bool CanWriteTranslation => local || (User != null && User.Flags.TransW.IsAllowed());

    /// <summary>
    /// True only when both the read check and the write check pass.
    /// </summary>
    public bool CanRWTrn => CanWriteTranslation && CanReadTranslation;

    public bool CanReadTerminology => local || (User != null && User.Flags.TermR.IsAllowed());

    public bool CanWriteTerminology => local || (User != null && User.Flags.TermW.IsAllowed());

    /// <summary>
    /// The source, target and create/add terminology rights all read the same TermW flag as
    /// CanWriteTerminology, so for one user they always agree.
    /// </summary>
    public bool CanWriteTerminologySource => local || (User != null && User.Flags.TermW.IsAllowed());

    public bool CanWriteTerminologyTarget => local || (User != null && User.Flags.TermW.IsAllowed());

    public bool CanCreateOrAddTerminology => local || (User != null && User.Flags.TermW.IsAllowed());

    public bool CanReadTranslationMemory => local || (User != null && User.Flags.TmR.IsAllowed());

    public bool CanWriteTranslationMemory => local || (User != null && User.Flags.TmW.IsAllowed());

    public bool CanCreateOrAddTranslationMemory => local || (User != null && User.Flags.TmW.IsAllowed());

    public bool CanTMTranslateAutomatically => local || (User != null && User.Flags.TransW.IsAllowed() && User != null && User.Flags.TmR.IsAllowed());

    public bool CanImportFiles => local || (User != null && User.Flags.TransW.IsAllowed());

    public bool CanImportTranslation => local || (User != null && User.Flags.TransW.IsAllowed());

    public bool CanReadTextState => local || (User != null && User.Flags.StateR.IsAllowed());

    public bool CanWriteTextState => local || (User != null && User.Flags.StateW.IsAllowed());

    /// <summary>
    /// Example: for a Translation task, EditState.Translated returns true and EditState.Approved
    /// returns false. Any task id not listed, including Invalid, returns true.
    /// </summary>
    public bool IsSupportedEditState(EditState state) {
      switch (TaskID) {
        case TaskType.Preparation:
          return (state == EditState.NotEdited || state == EditState.Edited);

        case TaskType.PreTranslation:
          return true;

        case TaskType.TerminologyCreation:
          return false;

        case TaskType.TerminologyTranslation:
          return false;

        case TaskType.Translation:
          return (state == EditState.Edited || state == EditState.Translated || state == EditState.Question);

        case TaskType.Correction:
        case TaskType.Revision:
          return (state == EditState.NeedsCorrection || state == EditState.Approved);

        case TaskType.ReadOnly:
          return false;

        default:
          return true;
      }
    }

    /// <summary>
    /// Maps one recognised id to ReadOnly and throws ArgumentException for every other id.
    /// </summary>
    public static TaskType ResolveSystemTask(Guid taskid) {
      if (taskid == Guid.Empty)
        return TaskType.ReadOnly;

      throw new ArgumentException("unknown system task id","taskid");
    }
  }
}
