/*
 * Keeps translation revisions as a tree linked through parent IDs. The RevisionTree constructor
 * resolves each ParentID to a Revision object and fills the Children lists. CreateNewRevision
 * appends under the current revision and makes the new one current, and DeleteRevision splices a
 * revision out by moving its children to its parent. The list passed in is kept and changed in
 * place, and Current may only be set to a revision that list contains.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telvinia.Component;

namespace Telvinia.Data.Base
{
	public class TranslationRevision {
    public int Revision;
    public string RevisionText;
    public string Username;
    public DateTime Date;
    public TEContentType ContentType;
    public TxtPair TxtPair => new TxtPair(SourceText, TargetText);
    public string SourceText { get; }
    public string TargetText { get; }

    public TranslationRevision(string s, string t)
    {
        SourceText = s; TargetText = t;
    }

	}
	public class RevisionTree
	{
		/// <summary>
		/// The root revision of the translation
		/// </summary>
		public Revision RootRevision { get; private set; }

		/// <summary>
		/// Revisions
		/// </summary>
		private readonly List<Revision> _revisions;

		/// <summary>
		/// Current revision
		/// </summary>
		private Revision current_;

		/// <summary>
		/// Current revision
		/// </summary>
		public Revision Current
		{
			get { return current_; }
			set
			{
				// Membership uses List.Contains, so CreateNewRevision must add a revision to the
				// list before making it current.
				if (!_revisions.Contains(value))
					throw new ArgumentException("Revision not valid");
				current_ = value;
			}
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="revs">Array of revisions</param>
		public RevisionTree(List<Revision> revs)
		{
			_revisions = revs;

			Dictionary<Guid, Revision> dicRevisions = new Dictionary<Guid, Revision>();
			Dictionary<Guid, Guid> dicParents = new Dictionary<Guid, Guid>();

			foreach (Revision rev in revs)
			{
				// Children are cleared first so that links are rebuilt from the IDs rather than
				// appended to earlier ones.
				rev.Children.Clear();
				// A duplicate ID makes Dictionary.Add throw.
				dicRevisions.Add(rev.ID, rev);

				if (rev.ParentID != Guid.Empty)
					dicParents.Add(rev.ID, rev.ParentID);
				else
				{
					// A revision with an empty ParentID is the root, and a second such revision
					// throws.
					if (RootRevision != null)
						throw new ArgumentException("Only one root revision allowed");

					RootRevision = rev;
				}
			}

			foreach (KeyValuePair<Guid, Revision> pair in dicRevisions)
			{
				if (dicParents.ContainsKey(pair.Key))
				{
					// A ParentID that names no revision in the list makes the dictionary lookup
					// throw.
					pair.Value.Parent = dicRevisions[dicParents[pair.Key]];
					pair.Value.Parent.Children.Add(pair.Value);
				}
			}
		}

		/// <summary>
		/// Array accessor
		/// </summary>
		/// <param name="i">Index</param>
		/// <returns>Revision</returns>
		public Revision this[int i]
		{
			get
			{
				// Searches linearly by RevisionNumber, not by list position. The first match wins,
				// and null means none was found.
				foreach(Revision r in _revisions) if (r.RevisionNumber == i) return r; 
				return null;
			}
		}

		/// <summary>
		/// Erzeugen einer neuen Revision
		/// </summary>
		/// <param name="newRevNo">Revisionsnummer</param>
		/// <param name="s">Revisionstext</param>
		/// <param name="un">Username</param>
		/// <param name="now">Datum</param>
		/// <returns>Eine neue Revision</returns>
		public Revision CreateNewRevision(int newRevNo, string s, string un, DateTime now)
		{
			Revision rev =
				new Revision(Guid.NewGuid(), newRevNo, s, un, now, Guid.Empty, null);

            if (Current != null)
            {
                Current.Children.Add(rev);
                rev.Parent = Current;
                rev.ParentID = Current.ID;
            }

            _revisions.Add(rev);
            Current = rev;
            // The first revision created in an empty tree has no parent and becomes the root.
            if (RootRevision == null) RootRevision = rev;
            return rev;
        }

        public bool DeleteRevision(Revision rev)
        {
            // The root cannot be deleted, so the method returns false for it.
            if (rev.Parent == null) return false;
            if (_revisions.Contains(rev))
            {
                foreach (Revision r in rev.Children)
                {
                    r.Parent = rev.Parent;
                    r.ParentID = rev.ParentID;
                }
                rev.Parent.Children.Remove(rev);
                rev.Parent.Children.AddRange(rev.Children);
                _revisions.Remove(rev);
                // Returns true only when the removed revision was Current, which then moves to its
                // parent. Otherwise it returns false even after removal.
                if (rev == Current)
                {
                    Current = rev.Parent;
                    return true;
                }
            }
            return false;
        }
	}
}
