/*
 * Lets the user pick code pages by moving them between two list boxes. The left list holds
 * available pages and the right list holds chosen ones, and each is bound to its box through a
 * BindingSource. Every move removes a page from one list and inserts it at its sorted place in the
 * other using findIndex, so both lists stay in Key order, and then raises Changed. Selection and
 * AllChars read only the right list. Selecting items in one box clears the selection in the other
 * and enables only the matching arrow button.
 */
namespace Telvinia.UIForms.TE
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Forms;
    using Telvinia.Resources;

    public partial class ucCodePage : UserControl
    {
        public ucCodePage()
        {
            this.InitializeComponent();

            this.myInit();
            // Replaces the Name that InitializeComponent assigned.
            this.Name = "ucCodepage";
        }

        /// <summary>
        /// Pages not yet chosen, always kept in ascending Key order.
        /// </summary>
        private BindingList<CodePage> left
        {
            get;
        } = new BindingList<CodePage>();

        /// <summary>
        /// Chosen pages, also kept in ascending Key order; Selection and AllChars are built from
        /// this list.
        /// </summary>
        private BindingList<CodePage> rght
        {
            get;
        } = new BindingList<CodePage>();

        public ListBox SelectionControl => this.lbRight;

        private void myInit()
        {
            BindingList<CodePage> left = this.left;
            BindingList<CodePage> rght = this.rght;

            // Inserting each page at its findIndex position keeps the list sorted whatever order
            // GetAllKnownPages returns.
            foreach (CodePage cp in CodePageCollection.Instance.GetAllKnownPages())
            {
                left.Insert(this.findIndex(left, cp), cp);
            }

            BindingSource bsl, bsr;

            bsl = new BindingSource
            {
                DataSource = left,
            };

            bsr = new BindingSource
            {
                DataSource = rght,
            };

            this.lbLeft.DataSource        = bsl;
            this.lbLeft.SelectedIndexChanged += this.selectionLeftChanged;
            // Running the handler once sets the arrow button's enabled state to match whatever
            // selection the data binding left in place.
            this.selectionLeftChanged( this, EventArgs.Empty);

            this.lbRight.DataSource       = bsr;
            this.lbRight.SelectedIndexChanged += this.selectionRghtChanged;
            this.selectionRghtChanged( this, EventArgs.Empty);
        }

        /// <summary>
        /// Returns a new list, so changes made to it by callers do not alter the chosen pages.
        /// </summary>
        public List<CodePage> Selection => this.rght.ToList();

        /// <summary>
        /// The SortedDictionary works as an ordered set: a character shared by several pages is
        /// kept once, and the keys come out in ordinal order, so pages "ba" and "cb" give "abc".
        /// </summary>
        private string CombineAllSelected()
        {
            SortedDictionary<char, bool> merge =
                new SortedDictionary<char, bool>();

            foreach (CodePage cp in this.rght)
            {
                foreach (char u in cp.chars)
                {
                    if (merge.ContainsKey(u) == false)
                    {
                        merge.Add(u,      true);
                    }
                }
            }

            return new string(merge.Keys.ToArray());
        }

        public string AllChars
        {
            get
            {
                if (this.Selection.Count == 1)
                {
                    // With one page, its characters are returned as they are, in page order and
                    // with any repeats, without the sorting and merging done for several pages.
                    return new string(this.rght[0].chars.ToArray());
                }
                // No chosen page gives null rather than an empty string.
                if (this.Selection.Count < 1)
                {
                    return null;
                }

                return this.CombineAllSelected();
            }
        }

        private void btnLeftToRight_Click(
            object       sender,
            EventArgs e)
        {
            this.SuspendLayout();

            this.moveCurrentLTR();

            this.ResumeLayout();

            this.onChanged();
        }

        private void btnRightToLeft_Click(
            object       sender,
            EventArgs e)
        {
            this.SuspendLayout();

            this.moveCurrentRTL();

            this.ResumeLayout();

            this.onChanged();
        }

        private void moveCurrentLTR()
        {
            this.lbLeft.BeginUpdate();
            this.lbRight.BeginUpdate();

            // The selected items are copied first because removing them from the bound list
            // changes SelectedItems while it would be enumerated.
            List<object> moves = new List<object>();

            foreach (object o in this.lbLeft.SelectedItems)
            {
                moves.Add(o);
            }
            foreach (object o in moves)
            {
                this.left.Remove(o as CodePage);

                int where = this.findIndex(this.rght, o as CodePage);

                this.rght.Insert(where, o as CodePage);
            }
            this.lbLeft.ClearSelected();

            this.lbLeft.EndUpdate();
            this.lbRight.EndUpdate();

            // The moved pages are selected again in the target box, and that selection change
            // clears the source box through selectionRghtChanged.
            this.lbRight.SelectedItems.Clear();

            foreach (object o in moves)
            {
                this.lbRight.SelectedItems.Add(o);
            }

            this.btnLeftToRight.Enabled = false;
            this.lbRight.Focus();
        }

        /// <summary>
        /// Counts the entries whose Key sorts before cp.Key, which is the insert position that
        /// keeps the list ascending; keys "A", "C", "D" and new "B" give 1, and an equal key is
        /// placed before its twin.
        /// </summary>
        private int findIndex(
            BindingList<CodePage> list,
            CodePage              cp)
        {
            return list.Where((p) => p.Key.CompareTo(cp.Key) < 0).Count();
        }

        private void moveCurrentRTL()
        {
            this.lbLeft.BeginUpdate();
            this.lbRight.BeginUpdate();

            List<object> moves = new List<object>();

            foreach (object o in this.lbRight.SelectedItems)
            {
                moves.Add(o);
            }

            foreach (object o in moves)
            {
                this.rght.Remove(o as CodePage);

                int where = this.findIndex(this.left, o as CodePage);

                this.left.Insert(where, o as CodePage);
            }

            this.lbRight.ClearSelected();

            this.lbLeft.EndUpdate();
            this.lbRight.EndUpdate();

            // Mirrors moveCurrentLTR: the moved pages end up selected in the left box, and only
            // the >> button stays usable.
            this.lbLeft.SelectedItems.Clear();

            foreach (object o in moves)
            {
                this.lbLeft.SelectedItems.Add(o);
            }

            this.btnRightToLeft.Enabled = false;
            this.lbLeft.Focus();
        }

        private void lbRight_MouseDoubleClick(
            object                   sender,
            MouseEventArgs e)
        {
            // IndexFromPoint returns a negative value when the click is not on an item, so such
            // clicks are ignored.
            int where = this.lbRight.IndexFromPoint(e.Location);
            if (where < 0)
            {
                return;
            }

            // The target index is found in the other list, so removing the item from this list
            // first would not shift it.
            int to = this.findIndex(this.left, this.rght[where]);

            object o = this.rght[where];

            this.rght.RemoveAt(where);
            this.lbRight.SelectedItems.Clear();

            this.left.Insert(to, o as CodePage);

            this.onChanged();
        }

        private void lbLeft_MouseDoubleClick(
            object                   sender,
            MouseEventArgs e)
        {
            int where = this.lbLeft.IndexFromPoint(e.Location);
            if (where < 0)
            {
                return;
            }

            int to = this.findIndex(this.rght, this.left[where]);

            object o = this.left[where];

            this.left.RemoveAt(where);
            this.lbLeft.SelectedItems.Clear();

            this.rght.Insert(to, o as CodePage);

            this.onChanged();
        }

        private bool suspendedSelectionChange
        {
            get;
            set;
        }

        private void selectionLeftChanged(
            object       sender,
            EventArgs e)
        {
            // Selecting in one box empties the other, so at most one box has a selection and only
            // one arrow button is enabled at a time.
            this.btnLeftToRight.Enabled = this.lbLeft.SelectedItems.Count > 0;

            if (this.lbLeft.SelectedItems.Count > 0)
            {
                this.lbRight.SelectedItems.Clear();
            }
        }

        private void selectionRghtChanged(
            object       sender,
            EventArgs e)
        {
            this.btnRightToLeft.Enabled = this.lbRight.SelectedItems.Count > 0;

            if (this.lbRight.SelectedItems.Count > 0)
            {
                this.lbLeft.SelectedItems.Clear();
            }
        }

        /// <summary>
        /// Raised after every move made by a button or a double-click, not when the selection
        /// changes.
        /// </summary>
        public event Action Changed;

        private void onChanged()
        {
            this.Changed?.Invoke();
        }
    }
}
