/*
 * Holds a project's id, name, source language and schedule as plain settable properties, with the
 * audit fields inherited from DBObject.
 */
using System;

namespace Telvinia.Data.Base {
  public class Project : DBObject {
    #region Constructors

    public Project()
        {
    }
    public Project(Guid id, string name, Guid sourcelanguageid , DateTime startdate, double duration, DateTime? finishdate)
    {
      this.Id = id;
      this.Name = name;
      this.SourceLanguageId = sourcelanguageid;
      this.StartDate = startdate;
      this.Duration = duration;
      this.FinishDate = finishdate;
    }

    #endregion Constructors

    #region Properties

    public Guid Id { get; set; }

    public string Name { get; set; }

    public Guid SourceLanguageId { get; set; }

    public DateTime StartDate { get; set; }

    public double Duration { get; set; }

    /// <summary>
    /// Null while the project has no finish date, whereas StartDate is non-nullable and always
    /// holds some value.
    /// </summary>
    public DateTime? FinishDate { get; set; }

    #endregion Properties

  }
}
