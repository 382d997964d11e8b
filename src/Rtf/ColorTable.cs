/*
 * Color table for the RTF header, and its entries. The table does not own its entries: children
 * reads the color manager's list live, so whatever was registered before emission is written in
 * registration order, inside one brace group with \colortbl. Each entry writes its red, green and
 * blue tags followed by ;.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

namespace Rtf
{
    class ColorTable : HeaderTable
    {
        protected ManageSet _mgs;
        protected IEnumerable<ColorTableEntry> _children
        {
            get { return this._mgs.color_m.list; }
        }
        protected internal override IEnumerable<BaseElement> children
        {
            get { return _children.Cast<BaseElement>(); }
            // Entries come only from the manager; assigning children always throws.
            protected set
            {
                throw new Exception("Translation Editor: rtf.Colortable.children may not be set");
            }
        }

        /// <summary>
        /// With no registered colors nothing is written, not even the braces.
        /// </summary>
        protected internal override bool mustHaveChildren
        {
            get { return true; }
        }

        internal ColorTable(ManageSet mgs)
        {
            _mgs = mgs;
        }

        /// <summary>
        /// Has no tag attribute, so it is never written.
        /// </summary>
        [DefaultValue(true)]
        protected internal bool addAutoColorEntry { get; set; } // adds an auto color entry with black color

        [DefaultValue(true)]
        [DefaultTag("colortbl")]
        protected internal bool colortbl { get; set; }
    }

    class ColorTableEntry : HeaderTableEntry
    {
        internal ColorTableEntry(Color c)
        {
            col = c;
        }
        protected internal Color col;

        protected internal override bool isEnbraced
        {
            get { return false; ; }
        }
        [DefaultTag("red")]
        protected internal int? rot { get { return col.R; } }
        [DefaultTag("green")]
        protected internal int? green { get { return col.G; } }
        [DefaultTag("blue")]
        protected internal int? blue { get { return col.B; } }

        /// <summary>
        /// Only equal Color values match, and Color.Equals also tells a named color from an ARGB
        /// one with the same channels. Any mismatch returns int.MinValue, which Manager treats like
        /// any non-zero result.
        /// </summary>
        public override int CompareTo(object obj)
        {
            ColorTableEntry col = obj as ColorTableEntry;
            if (col == null)
                return int.MinValue;
            if (!this.col.Equals(col.col))
                return int.MinValue;
            return 0;
         }
    }
}
