/*
 * Represents one revision as a node in a parent/child tree. Parent and ParentID are settable, and
 * Children starts as an empty list that nothing here fills.
 */
using Telvinia.Component;
using System;
using System.Collections.Generic;

namespace Telvinia.Data.Base {
  public class Revision {
    public Guid ID { get; }
    public int RevisionNumber { get; }
    public string RevisionText { get; }
    public string Username { get; }
    public DateTime Date { get; }
    public Guid ParentID {
      get; set;
    }
    public Revision Parent {
      get;set;
    }
    public List<Revision> Children { get; } = new List<Revision>();
    /// <summary>
    /// In the short constructors, unset members keep their defaults: RevisionNumber 0, Username
    /// null, Date at DateTime.MinValue, and no parent.
    /// </summary>
    public Revision(Guid iD, string revisionText) {
      this.ID = iD;
      this.RevisionText = revisionText;
    }

    public Revision(Guid iD, int revisionNumber) {
      this.ID = iD;
      this.RevisionNumber = revisionNumber;
    }

    public Revision(Guid iD, int revisionNumber, string revisionText, string username,
      DateTime date, Guid parentID, Revision parent) {
      this.ID = iD;
      this.RevisionNumber = revisionNumber;
      this.RevisionText = revisionText;
      this.Username = username;
      this.Date = date;
      this.ParentID = parentID;
      this.Parent= parent;
    }

    public override string ToString() {
      return ExString.exFmt("{0}: {1} by {2}@{3}", RevisionNumber, RevisionText, Username, Date);
    }
  }

}
