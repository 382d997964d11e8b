/*
 * Font description for spreadsheet cells, defaulting to Calibri 11 through its FontSimpleEx base.
 * Bold, Italic, Strike and Underline have no storage of their own. Each reads and writes the
 * matching Flags field (b, i, s, u) of the base, so a change made through either route shows in
 * both. Color is stored separately.
 */
using Telvinia.Data.Base;
using System.Drawing;
namespace Telvinia.Spreadsheet
{
    public class BaseFont:FontSimpleEx
    {
        public BaseFont() : base("Calibri", 11)
        {
        }

        public virtual Color Color { get; set; }
        public virtual bool Bold
        {
            get
            {
                return Flags.b;
            }
            set
            {
                Flags.b = value;
            }
        }

        public virtual bool Italic
        {
            get
            {
                return Flags.i;
            }
            set
            {
                Flags.i = value;
            }
        }

        public virtual bool Strike
        {
            get
            {
                return Flags.s;
            }
            set
            {
                Flags.s = value;
            }
        }

        public virtual bool Underline
        {
            get
            {
                return Flags.u;
            }
            set
            {
                Flags.u = value;
            }
        }


    }
}
