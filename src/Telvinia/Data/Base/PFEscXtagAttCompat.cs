/*
 * Converts paths of XPSeg segments to and from one escaped string. PFEscXPSegs encodes each
 * segment through PFEscXPSeg and joins the results with the PFEscProps list encoding. PFEscXPSeg
 * stores a segment as a dictionary with the keys typ, nam and num. XPSegss.ToString reuses the
 * same encoding, so its text can be read back with PFEscXPSegs.Vers.
 */
using Telvinia.Component;
using System.Linq;
using System.Collections.Generic;

namespace Telvinia.Data.Base
{
    public class PFEscXPSegs : CvIF<XPSegss, string>
    {
        public XPSegss Vers(string d)
        {
            // An empty string is read as an empty path before list decoding is attempted.
            if (d == string.Empty) return new XPSegss();
            return new XPSegss(PFEscProps.I.DecodeListStr(d, true).Select(p => PFEscXPSeg.I.Vers(p)));
        }

        public string Vice(XPSegss d)
        {
            return PFEscProps.I.EncodeList(d.Select(p => PFEscXPSeg.I.Vice(p)));
        }

        public static readonly PFEscXPSegs I = new PFEscXPSegs();
    }
    public class PFEscXPSeg : CvIF<XPSeg, string>
    {
        public XPSeg Vers(string d)
        {
            IDictionary<string, string> p = PFEscProps.I.DecodeDicStr(d);
            // All three keys must be present and num must parse as an int, otherwise the
            // dictionary indexer or int.Parse throws.
            return new XPSeg(p["typ"], p["nam"], int.Parse(p["num"]));
        }

        public string Vice(XPSeg d)
        {
            return PFEscProps.I.EncodeDicStr(new Dictionary<string, string> {
                { "typ",d.Typ},
                { "nam",d.Name},
                { "num",d.No.ToString()}
            });
        }

        public static readonly PFEscXPSeg I = new PFEscXPSeg();
    }

    public class XPSegss : List<XPSeg>
    {
        public override string ToString()
        {
            return PFEscXPSegs.I.Vice(this);
        }
        public XPSegss()
        {
        }
        public XPSegss(IEnumerable<XPSeg> qps) : base(qps)
        {
        }
    }

    public class XPSeg
    {
        public override string ToString()
        {
            // Placeholder 2 is No, so type tag, name item and number 2 give "tag#2: item " with a
            // trailing space.
            return ExString.exFmt("{0}#{2}: {1} ", Typ, Name, No);
        }

        public XPSeg(string typ, string name, int no)
        {
            Typ = typ;
            Name = name;
            No = no;
        }

        public string Typ { get; }
        public string Name { get; }
        public int No { get; }
    }
}
