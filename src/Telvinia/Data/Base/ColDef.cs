using System;
using System.Collections;
using System.Linq;

namespace Telvinia.Data.Base
{
    /// <summary>
    /// The definition of a translation column: its name, where it is stored (cdTbl), its caption,
    /// XML export field and default value. The value type follows from the name (nameToTyp).
    /// </summary>
    public class ColDef
    {
        /// <summary>a column of a data source; intern columns are for the editor only</summary>
        public ColDef(string name, ColDefTbl tbl, string display, string xml, object defVal, bool intern)
            : this(name, tbl, display, xml, defVal)
        {
            Intern = intern;
        }

        /// <summary>a column as defined in a translation database</summary>
        public ColDef(string name, ColDefTbl tbl, string display, string xml, object defVal, bool? unique)
            : this(name, tbl, display, xml, defVal)
        {
            Unique = unique ?? false;
        }

        private ColDef(string name, ColDefTbl tbl, string display, string xml, object defVal)
        {
            Name = name;
            cdTbl = tbl;
            Display = display;
            XML = xml;
            DefVal = defVal;
            Typ = nameToTyp(name);
        }

        public string Name { get; private set; }
        public bool ReadOnly { get; private set; }
        public Type Typ { get; private set; }
        public string Display { get; private set; }
        public string XML { get; private set; }
        public object DefVal { get; set; }
        public bool Unique { get; private set; }
        public bool Intern { get; private set; }
        public int Width { get; set; } = 100;

        public ColDefVis cdVis { get { return Intern ? ColDefVis.Never : ColDefVis.Full; } }
        public ColDefTbl cdTbl { get; private set; }
        public void setTbl(ColDefTbl tbl) { cdTbl = tbl; }

        public bool isTblHead { get { return cdTbl == ColDefTbl.Head; } }
        public bool isTblTrn { get { return cdTbl == ColDefTbl.Trns; } }
        public bool isTblExp { get { return cdTbl == ColDefTbl.Expand; } }

        public bool isVisible(bool detailView) { return cdVis == ColDefVis.Full || (detailView && cdVis == ColDefVis.Single); }

        /// <summary>compares the values of the column (sorting by a misc column)</summary>
        public IComparer belneren { get { return Comparer.Default; } }

        public override string ToString() { return Name; }

        /// <summary>the obligatory editor columns are not printed</summary>
        public static bool Printable(string name) { return !DFC.MiscObl.Contains(name); }

        /// <summary>the value type of a column, by its name ("prefix|culture" by the prefix)</summary>
        public static Type nameToTyp(string name)
        {
            switch (name.Split('|')[0])
            {
                case "id": case "tid": case "compressid": case "compressed": case "lineno":
                    return typeof(int);
                case "rowchg": case "rownew": case "translatable": case "isambiguous": case "uncompressed":
                    return typeof(bool);
                case "changedate": case "createdate":
                    return typeof(DateTime);
                case "customflags":
                    return typeof(long);
                case "marks":
                    return typeof(object);
                default:
                    return typeof(string);
            }
        }

        /// <summary>the table a translation database keeps a column in (column sourcetable)</summary>
        public static ColDefTbl TblToEnum(string tbl)
        {
            switch (tbl)
            {
                case "tbl_translation_header": return ColDefTbl.Head;
                case "tbl_translation": return ColDefTbl.Trns;
                case "tbl_expand": return ColDefTbl.Expand;
                default: return ColDefTbl.NIL;
            }
        }
    }
}
