using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Telvinia.Data.RalroRix;

namespace Telvinia.TE.Components.Search
{
    /// <summary>
    /// Walks the searched columns of a grid row by row, starting at its current cell;
    /// reads the cell texts (the editor's text for the cell in edit mode) and selects or replaces text in the cell editor
    /// </summary>
    public class GridTraverser
    {
        public GridTraverser(DataGridView grid, SearchEventArgs e)
        {
            Grid = grid;
            var cur = grid.CurrentCell;
            Cols = e.ColIndices != null && e.ColIndices.Length > 0 ? e.ColIndices : new[] { cur.ColumnIndex };
            Start = new GridPosition() { Row = cur.RowIndex, Col = cur.ColumnIndex };
            if (!grid.IsCurrentCellInEditMode)
            {   // no caret: the whole current cell is still to be searched
                Start.StartIndex = Start.EndIndex = e.SearchDown ? 0 : GetText(cur.RowIndex, cur.ColumnIndex).Length;
            }
            else if (grid.EditingControl is ITETextBoxEditingControl te)
            {
                DocumentIF doc = te.Document;
                Start.StartIndex = doc.GetTextOffsetW_NLCR(doc.HasSelected ? doc.SelectionStart : te.CaretPosition);
                Start.EndIndex = doc.GetTextOffsetW_NLCR(doc.HasSelected ? doc.SelectionEnd : te.CaretPosition);
            }
            else if (grid.EditingControl is TextBoxBase tb)
            {
                Start.StartIndex = tb.SelectionStart;
                Start.EndIndex = tb.SelectionStart + tb.SelectionLength;
            }
        }

        #region props
        public DataGridView Grid { get; }
        /// <summary>grid column indices searched</summary>
        public int[] Cols { get; }
        /// <summary>current cell, with the selection (or caret) of its editor</summary>
        public GridPosition Start { get; }
        #endregion

        #region methods
        /// <summary>
        /// The cells of the searched columns from the current cell on to the last (down) or first row
        /// </summary>
        public IEnumerable<GridPosition> Cells(bool down)
        {
            var cols = down ? Cols.OrderBy(c => c).ToList() : Cols.OrderByDescending(c => c).ToList();
            for (int row = Start.Row; down ? row < Grid.RowCount : row >= 0; row += down ? 1 : -1)
                foreach (int col in cols)
                    if (row != Start.Row || (down ? col >= Start.Col : col <= Start.Col))
                        yield return new GridPosition() { Row = row, Col = col };
        }

        public bool IsEdited(int row, int col)
            => Grid.IsCurrentCellInEditMode && Grid.CurrentCell.RowIndex == row && Grid.CurrentCell.ColumnIndex == col;

        public string GetText(int row, int col)
        {
            if (!IsEdited(row, col))
                return Grid[col, row].Value?.ToString() ?? "";
            if (Grid.EditingControl is ITETextBoxEditingControl te)
                return te.Document.GetText();
            return Grid.EditingControl.Text;
        }

        /// <summary>
        /// Makes the cell of <paramref name="p"/> current, opens its editor and selects the range of <paramref name="p"/>
        /// </summary>
        public void Select(GridPosition p)
        {
            if (!IsEdited(p.Row, p.Col))
            {
                Grid.CurrentCell = Grid[p.Col, p.Row];
                Grid.BeginEdit(false);
            }
            if (Grid.EditingControl is ITETextBoxEditingControl te)
            {
                te.Document.SelectW_NLCR(p.StartIndex, p.EndIndex);
                te.CaretPosition = te.Document.SelectionEnd;
                te.Focus();
            }
            else if (Grid.EditingControl is TextBoxBase tb)
            {
                tb.Select(p.StartIndex, p.EndIndex - p.StartIndex);
            }
        }

        /// <summary>
        /// Replaces the range of <paramref name="p"/> in the editor of the cell in edit mode
        /// </summary>
        public void ReplaceInEditor(GridPosition p, string txt)
        {
            if (Grid.EditingControl is ITETextBoxEditingControl te)
            {
                te.Document.RemoveW_NLCR(p.StartIndex, p.EndIndex);
                te.Document.InsertW_NLCR(p.StartIndex, txt);
            }
            else if (Grid.EditingControl is TextBoxBase tb)
            {
                tb.Select(p.StartIndex, p.EndIndex - p.StartIndex);
                tb.SelectedText = txt;
            }
        }
        #endregion
    } // public class GridTraverser
}
