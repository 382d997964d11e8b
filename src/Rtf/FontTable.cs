/*
 * Font table for the RTF header, and the entries it lists. Like the color table, it reads its
 * entries live from the font manager and writes them in registration order, in one brace group
 * with \fonttbl. Each entry is braced on its own and writes \f with its manager index, a family
 * tag guessed from the font name, \fcharset from the GDI charset, the name, and a closing ;.
 * Entries are matched by font name alone.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Rtf
{
    class FontTable : HeaderTable
    {
        protected ManageSet _mgs;
        protected IEnumerable<FontTableEntry> _children
        {
            get { return this._mgs.font_m.list; }
        }
        protected internal override IEnumerable<BaseElement> children
        {
            get { return _children.Cast<BaseElement>(); }
            // Entries come only from the manager; assigning children always throws.
            protected set
            {
                throw new Exception ("Translation Editor: rtf.Colortable.children may not be set");
            }
        }

        internal FontTable(ManageSet mgs)
        {
            _mgs = mgs;
        }

        [DefaultValue(true)]
        [DefaultTag("fonttbl")]
        protected internal bool fonttbl { get; protected set; }
    }

    class FontTableEntry : HeaderTableEntry, IComparable
    {
        /// <summary>
        /// TextTag gives the written keyword; members without one are written by member name, e.g.
        /// fscript gives \fscript.
        /// </summary>
        protected internal enum fontfamily {
            [TextTag("fnil")] unbekannt = 0,
            [TextTag("froman")] Roman = 1,
            [TextTag("fswiss")] fswiss = 2,
            [TextTag("fmodern")] SansSerif = 3,
            fscript=4,
            fdecor =5,
            ftech =6,
            fbidi = 7,
        }

        protected System.Drawing.Font _font;
        protected internal override bool isEnbraced
        {
            get { return true; ; }
        }

        internal FontTableEntry(System.Drawing.Font f)
        {
            _font = f;
            // Stays -1 until Manager.registerByHandle sets it to the list index; an unregistered
            // entry would write \f-1.
            this.EntryID = -1;
        }
        
        [DefaultTag("f")]
        protected internal Int32 internalNumber { get { return EntryID; } }

        [EnumTag]
        protected internal fontfamily? fontFam
        {
            get
            {
                return parseFontFamily();
            }
        }
        [DefaultTag("fcharset")]
        protected internal int? charset
        {
            get
            {
                return _font.GdiCharSet;
            }
        }
        /// <summary>
        /// An unnamed DefaultTag writes only a space and the name, e.g. " Arial", and terminate
        /// then adds ;.
        /// </summary>
        [DefaultTag]
        protected internal string fontName
        {
            get
            {
                return _font.Name;
            }
        }

        /// <summary>
        /// Substring checks run on the lowercased name and the first match wins. "Microsoft Sans
        /// Serif" hits "sans" before "serif" and gives fswiss, "Times New Roman" gives Roman, and
        /// "Courier New" gives SansSerif, written as \fmodern. Anything else gives \fnil.
        /// </summary>
        protected internal fontfamily parseFontFamily()
        {
            if (this._font.Name.ToLower().Contains("roman")) return fontfamily.Roman;
            if (this._font.Name.ToLower().Contains("palatino")) return fontfamily.Roman;
            if (this._font.Name.ToLower().Contains("sans")) return fontfamily.fswiss;
            if (this._font.Name.ToLower().Contains("serif")) return fontfamily.Roman;
            if (this._font.Name.ToLower().Contains("courier")) return fontfamily.SansSerif;
            if (this._font.Name.ToLower().Contains("pica")) return fontfamily.SansSerif;
            if (this._font.Name.ToLower().Contains("arial")) return fontfamily.fswiss;
            return fontfamily.unbekannt;
        }

        /// <summary>
        /// Two entries match when their font names are equal, so the same face in different sizes
        /// or styles shares one table slot.
        /// </summary>
        public override int CompareTo(object obj)
        {
            FontTableEntry fntobj = obj as FontTableEntry;
            if (obj == null)
            {
                return int.MinValue;
            }
            if ((obj as FontTableEntry)._font == null)
            {
                return Int32.MinValue;
            }
            if (! _font.Name.Equals(fntobj._font.Name))
            {
                return int.MinValue;
            }
            return 0;
        }
    }
}
