/*
 * Row-level table format made of tagged properties: alignment, cell direction, keep flags, a
 * header flag, spacing and position values, row numbers and autofit. It also holds the per-cell
 * formats and exposes them as its children. TermTag is a data-free marker attribute for
 * properties, which Row puts on its closing row tag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Rtf
{
    /// <summary>
    /// class to store formats for inline elements( char,textlin, inl(line),row(including cells)
    /// </summary>
    class TblDef : InlineFormat
    {
        /// <summary>
        /// Member names are the RTF control words for cell order; rowRTL holds one of them or null.
        /// </summary>
        protected internal enum Rowwrite
        {
            ltrrow, //Cells set left to right.
            rtlrow,  //Cells set right to left.
        }
        protected internal enum RowJust
        {
            trql, //Left-aligned cell(s).
            trqr,  //Right-aligned cell(s).
            trqc, //Center - aligned cell(s).
        }

        [DefaultValue(null)]
        [EnumTag]
        protected internal RowJust? rowJust { get; set; }

        [DefaultTag(TableTags.trkeep), DefaultValue(false)]
        protected internal virtual bool trkeep { get; set; }

        [DefaultTag(TableTags.trkeepf), DefaultValue(false)]
        protected internal virtual bool trkeepf { get; set; }

        [DefaultTag(TableTags.trhdr), DefaultValue(false)]
        protected internal virtual bool isHeader { get; set; }


        [DefaultValue(null)]
        [EnumTag]
        protected internal virtual Rowwrite? rowRTL { get; set; }


        [DefaultTag(TableTags.trgraph), DefaultValue(null)]
        protected internal virtual int? trGraph { get; set; }


        [DefaultTag(TableTags.trleft), DefaultValue(null)]
        protected internal virtual int? trLeft { get; set; }

        [DefaultTag(TableTags.trrh), DefaultValue(null)]
        protected internal virtual int? trrh { get; set; }

        [DefaultTag(TableTags.irow), DefaultValue(null)]
        protected internal virtual int? irow { get; set; }

        [DefaultTag(TableTags.irowband), DefaultValue(null)]//if we have only single color band pass rowindex
        protected internal virtual int? irowBand { get; set; }
        /// <summary>
        /// Names match the RTF control words and are passed to DefaultTag as enum values rather
        /// than as strings.
        /// </summary>
        protected internal enum TableTags
        {
            irow,
            irowband,
            trowd,
            row,
            trkeep,
            trkeepf,
            rowrtl,
            trrh,
            trleft,
            trgraph,
            trhdr,
        }

        [DefaultTag("trautofit"), DefaultValue(1)]
        protected internal virtual int? AutoFit { get; set; }


        [DefaultValue(null)]
        protected internal virtual int? ts { get; set; }

        [DefaultTag("trowd"),DefaultValue(true)]
        protected internal bool trowd{ get; set; }

        protected internal IEnumerable<InlCellFormat> cellStyles;

        /// <summary>
        /// Cell formats are fixed at construction, and any attempt to set children throws
        /// InvalidOperationException.
        /// </summary>
        protected internal override IEnumerable<BaseElement> children { get => cellStyles.Cast<BaseElement>(); protected set => throw new InvalidOperationException(" setting cellstyles in tbldf disallowed"); }

        internal TblDef(IEnumerable<InlCellFormat> cs, int index, DataGridView dgv = null)
        {
            cellStyles = cs;
            irow = index;
            // irowband is one above irow; for example, index 2 gives irow 2 and irowband 3.
            irowBand = index + 1;
        }
    }



    [System.AttributeUsage(System.AttributeTargets.Property)]
    internal class TermTag : System.Attribute
    {
        /// <summary>
        /// Carries no data; its presence on a property is the whole signal.
        /// </summary>
        public TermTag() { }
    }
}
