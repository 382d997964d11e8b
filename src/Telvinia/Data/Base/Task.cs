/*
 * Holds one task of a project: the project, database and task definition it belongs to, its target
 * language, its progress counters, its state and its schedule. Id, TaskName and TaskType have
 * private setters and are assigned only by the full constructor. A Task built with the
 * parameterless constructor keeps their default values.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using System;
using static Telvinia.Component.ExtOther;

namespace Telvinia.Data.Base {
  public class Task : DBObject {
    #region Constructors

    public Task()
        {
    }

    /// <summary>
    /// Copies every argument as given. Nothing ties TextNDone to TextNTotal, or TargetLanguage to
    /// TargetLanguageId.
    /// </summary>
    public Task(Guid id, Guid projectid, Guid databaseid, Guid taskdefinitionid, string taskname, TaskType tasktype, Guid targetlanguageid, string targetlanguage, int textntotal, int textndone, TaskState state, DateTime? startdate, double duration, DateTime? finishdate)
    {
      this.Id = id;
      this.ProjectId = projectid;
      this.DatabaseId = databaseid;
      this.TaskDefinitionId = taskdefinitionid;
      this.TaskName = taskname;
      this.TaskType = tasktype;
      this.TargetLanguageId = targetlanguageid;
      this.TargetLanguage = targetlanguage;
      this.TextNTotal = textntotal;
      this.TextNDone = textndone;
      this.TaskState = state;
      this.StartDate = startdate;
      this.Duration = duration;
      this.FinishDate = finishdate;
    }

    #endregion Constructors

    #region Properties

    public Guid Id { get; private set; }

    public Guid ProjectId { get; set; }

    public Guid DatabaseId { get; set; }

    public Guid TaskDefinitionId { get; set; }

    public string TaskName { get; private set; }

    public TaskType TaskType { get; private set; }

    public string TargetLanguage { get; set; }

    public Guid TargetLanguageId { get; set; }

    public int TextNTotal { get; set; }

    public int TextNDone { get; set; }

    public TaskState TaskState { get; set; }

    /// <summary>
    /// Nullable here, unlike Project.StartDate.
    /// </summary>
    public DateTime? StartDate { get; set; }

    public double Duration { get; set; }

    public DateTime? FinishDate { get; set; }

    #endregion Properties

  }
}
