/*
 * Runs a spell check over chosen columns of one DataGridView and caches the result for each cell
 * under a RowKey built from the caller's row key and the column index. CheckAll rebuilds the whole
 * cache and repaints, CheckRow and CheckCell refresh parts of it, and GetEntry reads it back.
 * Adding or ignoring a word in the SpellCheck re-runs CheckAll, since that change can affect every
 * cell.
 */
using Telvinia.Data.Base;
using Telvinia.Data.RalroRix;
using Telvinia.Data.SpellCheck;
using Telvinia.Resources;

using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Telvinia.TE.Forms
{
    public class SpellCheckGrid
    {
        public SpellCheckGrid(DataGridView dgv, Func<int, object> keygetter, string dictfile, string afffile)
        {
            SpellCheck = new SpellCheck(dictfile, afffile);
            SpellCheck.WordAdded += this.CheckAll;
            SpellCheck.WordIgnored += this.CheckAll;
            dgv_ = dgv;
            RowKeyGetter = keygetter;
        }


        public SpellCheckIF SpellCheck { get; }

        /// <summary>
        /// The setter checks every column before touching the list, so a rejected list leaves the
        /// old selection intact; copying first keeps an assignment of the current list back to
        /// itself from being emptied by Clear.
        /// </summary>
        public List<DataGridViewColumn> Columns
        {
            get
            {
                return cols_;
            }
            set
            {
                foreach (var i in value)
                {
                    if (i.DataGridView != dgv_)
                    {
                        throw new ArgumentException("column does not belong to the DataGridView");
                    }
                }
                var newcols = new List<DataGridViewColumn>(value);
                cols_.Clear();
                cols_.AddRange(newcols);
            }
        }

        /// <summary>
        /// Maps a row index to the key that results are stored under, so it must give the same key
        /// for the same row between checking and GetEntry.
        /// </summary>
        public Func<int, Object> RowKeyGetter { get; set; }

        public string UserDict { get; set; }

        /// <summary>
        /// Clears the cache first, so rows that are gone drop out; cells outside Columns are
        /// skipped inside check2, and Invalidate repaints the grid.
        /// </summary>
        public void CheckAll()
        {
            KeyToCell.Clear();

            foreach (DataGridViewRow row in dgv_.Rows)
            {
                var parser = Telvinia.Data.RalroRix.ExTEContentType.GetParser(ExDGV.getCT(row));
                foreach (DataGridViewCell c in row.Cells)
                {
                    check2(c, parser, c.RowIndex, c.ColumnIndex);
                }
            }
            dgv_.Invalidate();
        }

        public void CheckCell(int rowi, int coli)
        {
            if (rowi >= dgv_.RowCount || rowi < 0)
            {
                throw new ArgumentException("rowi");
            }
            if (coli >= dgv_.ColumnCount || coli < 0)
            {
                throw new ArgumentException("coli");
            }

            var parser = Telvinia.Data.RalroRix.ExTEContentType.GetParser(ExDGV.getCT(dgv_, rowi));
            var c = dgv_[coli, rowi];
            check2(c, parser, rowi, coli);
        }

        /// <summary>
        /// TETextBoxColumn cells are parsed by the row's content-type parser and checked line by
        /// line; other cells are checked on their formatted text, split at every character of
        /// S.ENL. Convert.ToString turns a null value into "".
        /// </summary>
        private void check2(DataGridViewCell cell, TextParserIF parser, int rowi, int coli)
        {
            var column = dgv_.Columns[coli];
            if (!cols_.Contains(column))
            {
                return;
            }

            var key = new RowKey(RowKeyGetter(rowi), coli);

            if (column is TETextBoxColumn)
            {
                var list = new List<string>();

                DocumentIF doc = parser.RawToDoc(Convert.ToString(cell.Value));
                for (int l = 0; l < doc.LineCount; l++)
                {
                    list.Add(doc.GetLine(l));
                }
                KeyToCell[key] = SpellCheck.CheckDoc(list);
            }
            else
            {
                KeyToCell[key] = SpellCheck.CheckDoc(cell.FormattedValue.ToString().Split(S.ENL.ToCharArray()));
            }
        }

        /// <summary>
        /// Checks only the selected columns of one row and leaves all other cache entries
        /// untouched.
        /// </summary>
        public void CheckRow(int rowi)
        {
            if (rowi >= dgv_.RowCount || rowi < 0)
            {
                throw new ArgumentException("rowindex");
            }

            var row = dgv_.Rows[rowi];
            var parser = Telvinia.Data.RalroRix.ExTEContentType.GetParser(ExDGV.getCT(row));
            foreach (var c in cols_)
            {
                check2(row.Cells[c.Index], parser, rowi, c.Index);
            }
        }

        /// <summary>
        /// Returns null when the cell was never checked, for example because its column is not in
        /// Columns.
        /// </summary>
        public SpellCollDoc GetEntry(int rowi, int coli)
        {
            if (coli < 0 || coli >= dgv_.ColumnCount)
            {
                throw new ArgumentOutOfRangeException("column");
            }

            if (rowi < 0 || rowi >= dgv_.RowCount)
            {
                throw new ArgumentOutOfRangeException("row");
            }

            var key = new RowKey(RowKeyGetter(rowi), coli);
            if (KeyToCell.ContainsKey(key))
            {
                return KeyToCell[key];
            }
            return null;
        }

        /// <summary>
        /// Writes the user's own words only when a UserDict path has been set.
        /// </summary>
        public void SaveUser()
        {
            if (UserDict != null)
            {
                SpellCheck.SaveOwn(UserDict);
            }
        }

        private readonly DataGridView dgv_;
        private readonly Dictionary<RowKey, SpellCollDoc> KeyToCell = new Dictionary<RowKey, SpellCollDoc>();
        private readonly List<DataGridViewColumn> cols_ = new List<DataGridViewColumn>();
    }

    class RowKey
    {
        public RowKey(object key, int colindex)
        {
            Key = key;
            ColumnIndex = colindex;
        }

        public Object Key { get; }
        public int ColumnIndex { get; }

        /// <summary>
        /// Two keys match when their row keys are equal by Object.Equals and their column indices
        /// agree; null row keys are allowed and equal each other.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as RowKey;
            return other != null && Object.Equals(Key, other.Key) && ColumnIndex == other.ColumnIndex;
        }

        /// <summary>
        /// For example, row key 7, an int whose hash is its value, in column 2 hashes to 7 * 31 + 2
        /// = 219.
        /// </summary>
        public override int GetHashCode()
        {
            return (Key == null ? 0 : Key.GetHashCode()) * 31 + ColumnIndex;
        }
    }
}
