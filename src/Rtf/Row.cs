/*
 * Represents one table row whose cells are kept in a fixed array, formatted through a TblDef and
 * closed by a tag marked with TermTag. Cells are replaced in place by column index, and a
 * paragraph or character style can be pushed down to one cell or to every cell.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Rtf
{
    internal class Row : ParaGraph
    {
        Cell[] _children;
        internal TblDef _tbldef;

        protected override void emitFormat(StreamWriter w)
        {
           
            base.emitFormat(w);
        }
        /// <summary>
        /// Assigning a format that is not a TblDef stores null.
        /// </summary>
        protected internal override InlineFormat Format { get => _tbldef; protected set => _tbldef = value as TblDef; }
        protected internal override bool mustHaveChildren => true;
        protected internal override IEnumerable<BaseElement> children
        {
            get
            {
               return _children.Cast<BaseElement>();
            }

           protected set
            {
                // The values are copied into a new array, so later changes to the source do not
                // reach the row; an element that is not a Cell throws InvalidCastException.
                _children = value.Cast<Cell>().ToArray();
            }
        }

        protected internal int dgvIndex { get; protected set; }

        internal Row(int dgvI = -1, int i = -1) : this(dgvI, i, new List<Cell>(0)) { }

        internal Row(int dgvIndex, int newIndex, IEnumerable<Cell> cells)
        {
            this.dgvIndex = dgvIndex;
            children = cells.ToArray();
        }

        protected internal void setCell(Cell c, int col)
        {
            // col must lie within the array created at construction, because the row never grows.
            _children[col] = c;
        }

        /// <summary>
        /// set for one or for all ( from 0 to count)
        /// </summary>
        protected internal void setChildParaStyle(InlTextParaFormat itpf, int? columnIndex = null)
        {
            // A null or negative columnIndex applies the style to every cell; a non-negative index
            // applies it to that cell only.
            if ((columnIndex ?? -1) >= 0)
            { _children[columnIndex ?? -1].setChildParaStyle(itpf); }
            else
                foreach (var item in _children)
            { item.setChildParaStyle(itpf); }
        }
        protected internal void setChildCharStyle(InlCharFormat itpf, int? columnIndex = null)
        {
            if ((columnIndex ?? -1) >= 0)
            { _children[columnIndex ?? -1].setChildCharStyle(itpf); }
            else
                foreach (var item in _children)
                { item.setChildCharStyle(itpf); }

        }

        [TermTag, DefaultTag("row")]
        protected internal bool terminator => true;

        
    }

}
