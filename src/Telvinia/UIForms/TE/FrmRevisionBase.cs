/*
 * Draws a revision history as a tree of shapes in a GraphControl. That control is fetched through
 * a delegate each time gc is read. CreateRevisionTree clears the graph and walks from the current
 * revision up to the root to build the main branch. It adds a synthetic working-copy revision with
 * an empty ID at the end of that branch. The main branch is placed at x = 0 with one row per
 * revision. Side children are spread left and right, and their subtrees are laid out recursively
 * by AddChildrenNodes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Telvinia.Data.Base;
using Telvinia.Resources;

namespace Telvinia.UIForms.TE
{
    public class FrmRevisionBase : Form
    {
        public FrmRevisionBase()
        {
        }

        /// <summary>
        /// Only this constructor sets s_ and gcg, which ds and gc depend on.
        /// </summary>
        public FrmRevisionBase(SessionIF s, Func<FrmRevisionBase, GraphControl> gcg) : this()
        {
            s_ = s;
            this.gcg = gcg;
        }

        /// <summary>
        /// The as cast yields null when the session's DS is not a DSDBIF, and CreateRevisionTree
        /// checks for that.
        /// </summary>
        public DSDBIF ds { get { return s_.DS as DSDBIF; } }
        public SessionIF s_ { get; }

        public bool hasSelection { get { return gc.SelectedRevision != null; } }

        public bool isCurrent { get { return hasSelection && gc.SelectedRevision == ds.Revisions.Current; } }

        /// <summary>
        /// The empty ID matches the synthetic working-copy revision created in CreateRevisionTree.
        /// </summary>
        public bool isWorkingcopy { get { return hasSelection && gc.SelectedRevision.ID == Guid.Empty; } }

        public bool isRoot { get { return hasSelection && gc.SelectedRevision == ds.Revisions.RootRevision; } }

        private Func<FrmRevisionBase, GraphControl> gcg { get; }
        public GraphControl gc
        {
            get { return gcg(this); }
        }

        protected void CreateRevisionTree()
        {
            gc.Clear();

            // The graph is cleared before this check, so a missing data set leaves an empty graph.
            if (ds == null) return;

            RevisionTree Tree = ds.Revisions;
            List<Revision> main_branch = new List<Revision>();
            List<List<Revision>> left_tree = new List<List<Revision>>();
            List<List<Revision>> right_tree = new List<List<Revision>>();

            Revision working_copy = new Revision(Guid.Empty, ExLngTxts.ExlngDefTxt(ds.ChangedFromCurrentRevision ? "frmRevisions.LabelWorkingCopyChanges" : "frmRevisions.LabelWorkingCopyNoChanges"));
            main_branch.Add(working_copy);

            Revision active_rev = Tree.Current;

            while (active_rev != null)
            {
                // Inserting at index 0 while walking up the parents makes the list run from the
                // root to Current, with the working copy last.
                main_branch.Insert(0, active_rev);
                active_rev = active_rev.Parent;
            }

            ShapeBase last_shape = null;

            for (int i = 0; i < main_branch.Count; i++)
            {
                // Main-branch shapes get a black border; all other shapes use the gray overload.
                RevisionShape shape = CreateShapeAndConnect(main_branch[i], 0, i, last_shape, Brushes.Black);
                left_tree.Add(new List<Revision>());
                right_tree.Add(new List<Revision>());

                foreach (Revision nextrev in main_branch[i].Children)
                {
                    // This skips the child that is the next main-branch revision, which is already
                    // drawn at x = 0. At the last index there is no next entry, so every child
                    // counts as a side branch.
                    if (main_branch.Count <= (i + 1) || nextrev != main_branch[i + 1])
                    {
                        // Side children alternate, starting on the left: the first goes to x = +1,
                        // then -1, +2, -2. Each index of left_tree and right_tree counts the side
                        // children placed for that main revision.
                        if (right_tree[i].Count < left_tree[i].Count)
                        {
                            // first iterate right side
                            right_tree[i].Add(nextrev);
                            RevisionShape rshape = CreateShapeAndConnect(nextrev, -right_tree[i].Count, i + 1, shape);

                            if (nextrev.Children.Count > 0)
                                AddChildrenNodes(nextrev.Children, right_tree, i + 1, 0, rshape, true);
                        }
                        else
                        {
                            // then add items to other side at same level
                            left_tree[i].Add(nextrev);
                            RevisionShape rshape = CreateShapeAndConnect(nextrev, left_tree[i].Count, i + 1, shape);
                            if (nextrev.Children.Count > 0)
                                AddChildrenNodes(nextrev.Children, left_tree, i + 1, 0, rshape, false);
                        }
                    }
                }

                last_shape = shape;
            }
        }

        // y = level, x = sequence number from root, positive to left
        private RevisionShape CreateShapeAndConnect(Revision rev, int x, int y, ShapeBase parent) => CreateShapeAndConnect(rev, x, y, parent, Brushes.Gray);

        private RevisionShape CreateShapeAndConnect(Revision rev, int x, int y, ShapeBase parent, Brush border)
        {
            RevisionShape rshape = new RevisionShape(gc, rev, new Point(x, y), border);
            gc.AddRev(rshape);
            // The parent's connector 0 is linked to the child's connector 3, in the same border
            // brush as the child.
            if (parent != null) gc.AddCon(parent.Connectors[0], rshape.Connectors[3], border);
            return rshape;
        }

        private void AddChildrenNodes(List<Revision> list, List<List<Revision>> tree, int level, int offset, ShapeBase parent_shape, bool left)
        {
            // Only one list is appended, so level must not exceed tree.Count.
            if (level >= tree.Count) tree.Add(new List<Revision>());

            for (int i = 0; i < list.Count; i++)
            {
                tree[level].Add(list[i]);
                int direction = left ? -1 : 1;
                // Passing left = true gives negative x, the same sign used for the right_tree
                // branch. For example, with offset 0 and an empty tree[level], two children land
                // at x = ±1 and ±2 on row level + 1. Deeper levels add the parent's index to
                // offset.
                RevisionShape rshape = CreateShapeAndConnect(list[i], direction * (tree[level].Count + offset), level + 1, parent_shape);
                if (list[i].Children.Count > 0)
                    AddChildrenNodes(list[i].Children, tree, level + 1, offset + i, rshape, left);
            }
        }
    }
}
