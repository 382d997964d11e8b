/*
 * Table cell made of paragraphs, plus the per-cell format that carries its right edge and
 * background color. A cell writes its paragraphs and then \cell. The string constructor builds a
 * one-paragraph cell whose paragraph format is marked intbl, and the style setters push a
 * paragraph or character format into every child.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Rtf
{
    class Cell : BodyElement
    {
        protected ParaGraph[] _children;
        protected internal override bool mustHaveChildren
        {
            get { return false; ; }
        }
        protected internal override IEnumerable<BaseElement> children
        {
            get { return this._children.Cast<BaseElement>(); }
            protected set
            {
                // Cast throws InvalidCastException during enumeration if any element is not a
                // ParaGraph, and ToArray forces that check here.
                this._children = value.Cast<ParaGraph>().ToArray(); ;
            }
        }

        /// <summary>
        /// TermTag makes terminate write \cell after the paragraphs; the default true is applied in
        /// the base constructor.
        /// </summary>
        [DefaultTag("cell")]
        [DefaultValue(true)]
        [TermTag]
        protected internal bool term {get;set; }
        
        
        internal static readonly Cell Empty = new Cell(""); // emptystring will disappear!

        internal InlineFormat[] ChildParaStyle { get { return _children.Select(p => p.Format).ToArray(); } }
        /// <summary>
        /// Every child must be a TextPara: the foreach casts each element and throws
        /// InvalidCastException otherwise.
        /// </summary>
        internal void setChildParaStyle(InlTextParaFormat itpf)
        {
            foreach (TextPara tp in _children)
            {
                tp.setParaFormat(itpf);
            }
        }
        internal void setChildCharStyle(InlCharFormat itpf)
        {
            foreach (TextPara tp in _children)
            {
                tp.setCharFormat(itpf);
            }
        }
        internal Cell() { }
        /// <summary>
        /// Simple Cell Constructor where cell aries are sequential, only difference is between blank and not blank
        /// Needs further adaptions if not.
        /// </summary>
        /// <param name="text">text of the single paragraph</param>
        internal Cell(String text)
        {
            // The cast on the next line assumes the new paragraph's Format is an
            // InlTextParaFormat.
            _children = new[] { new TextPara(text){par = false} };
            ((_children[0] as TextPara).Format as InlTextParaFormat).intbl = true;
        }
    }

    class InlCellFormat : InlineFormat, ICloneable
    {
        [DefaultValue(null)]
        [DefaultTag("clcbpat")]
        protected internal Int32? CellBackCol { get; set; }
        
        [DefaultTag("cellx")]
        [DefaultValue(null)]
        protected internal Int32? cellx { get; set; }   // from ctor-time only running number, on emit j * Table.CellWidth
        internal InlCellFormat(int cellx) { this.cellx = cellx; }

        public virtual object Clone()
        {
            // A null cellx becomes -1, so a clone of an unset format writes \cellx-1 instead of
            // omitting the tag.
            return new InlCellFormat((cellx ?? -1)) { CellBackCol = this.CellBackCol};
        }
    }
}
