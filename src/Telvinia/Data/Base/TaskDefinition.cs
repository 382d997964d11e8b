/*
 * Describes a kind of task by id, name and description, with TaskStep giving its TaskType.
 * Task.TaskDefinitionId refers to the Id held here.
 */
using Telvinia.Component;
using System;
using System.Xml.Serialization;

namespace Telvinia.Data.Base {
  public class TaskDefinition : DBObject {
    #region Constructors

    public TaskDefinition()
    {

    }
    public TaskDefinition(Guid id, string taskname, string description, TaskType taskstep) {
      this.Id = id;
      this.TaskName = taskname;
      this.Description = description;
      this.TaskStep = taskstep;
    }

    #endregion Constructors
    #region Properties

    public Guid Id { get; set; }

    public string TaskName { get; set; }

    public string Description { get; set; }

    /// <summary>
    /// Holds a TaskType value despite its name.
    /// </summary>
    public TaskType TaskStep {
      get; set;
    }

    #endregion Properties
  }
}
