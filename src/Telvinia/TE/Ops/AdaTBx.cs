/*
 * Builds a TBX terminology document in memory and hands it to AdaXml for writing. The root tbx
 * element holds a header with a title, then text and body. Body gets one conceptEntry per
 * relation, with a langSec for the source and then for each present target culture. Each langSec
 * holds one termSec per term, carrying modification and origination transaction groups. Export
 * rebuilds the shared document fields on each call before passing the root and three leading lines
 * to AdaXml.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;

namespace Telvinia.TE.Ops
{
    public class AdaTbx
    {
        #region document objects
        XmlDocument doc;
        XmlDocumentFragment frag;
        XmlElement tbx;
        XmlElement text;
        XmlElement body;
        XmlElement head;
        XmlNode workNode { get { return frag; } }
        #endregion
        readonly List<Cul> tgts;
        readonly Cul src;
        readonly IEnumerable<RelIF> rels;
        readonly string auth;
        readonly string title;
        readonly string desc;
        const string xml1 = @"<?xml version=""1.0"" encoding=""UTF-8""?>" + S.ENL;
        const string xml2 = @"<?xml-model href=""https://raw.githubusercontent.com/LTAC-Global/TBX-Core_dialect/master/Schemas/TBXcoreStructV03_TBX-Core_integrated.rng"" type=""application/xml"" schematypens=""http://relaxng.org/ns/structure/1.0""?>" + S.ENL;
        const string xml3 = @"<?xml-model href=""https://raw.githubusercontent.com/LTAC-Global/TBX-Core_dialect/master/Schemas/TBX-Core.sch"" type=""application/xml"" schematypens=""http://purl.oclc.org/dsdl/schematron""?>" + S.ENL;
        /// <summary>
        /// The XML declaration and the two xml-model instructions are kept as raw lines because the
        /// writer settings omit the declaration.
        /// </summary>
        readonly string[] headlines = new string[] { xml1, xml2 , xml3};
        const string tbxHeader = "tbxHeader";
        readonly LoggerIF l;
        public AdaTbx(LoggerIF l, Cul src, List<Cul> tgts, IEnumerable<RelIF> rels, string auth, string title, string description)
        {
            this.l = l;
            // The first five characters of the title are dropped. A title shorter than five
            // characters throws ArgumentOutOfRangeException here.
            this.title = title.Substring(5);
            this.src = src;
            this.tgts = tgts;
            this.rels = rels;
            this.auth = auth;
            this.desc = description;
        }
        /// <summary>
        /// The using block has an empty body, so any work AdaXml does happens in its constructor or
        /// its Dispose.
        /// </summary>
        public void Export(string fn)
        {
            BuildDocument();
            using (AdaXml xr = new AdaXml(new XmlWriterSettings
            {
                Indent = true,
                IndentChars = "\t",
                NewLineChars = S.ENL,
                NewLineHandling = NewLineHandling.Replace,
                OmitXmlDeclaration = true,
                ConformanceLevel = ConformanceLevel.Auto,
                Encoding = Encoding.UTF8
            }, headlines, tbx, fn))
            {
            };
        }
        public void BuildDocument()
        {
            doc = new XmlDocument();
            // The root is appended to a document fragment, not to doc itself, and workNode returns
            // that fragment.
            frag = doc.CreateDocumentFragment();
            //create
            //1 root
            tbx = doc.CreateElement("tbx");
            AC(workNode, tbx, 0);
            //2 header
            head = doc.CreateElement(tbxHeader);
            AC(tbx, head, 1);
            //3 check fixed header attributes
            addAtt(tbx, "xmlns", "urn:iso:std:iso:30042:ed-2");
            addAtt(tbx, "style", "dct");
            addAtt(tbx, "type", "TBX-Basic");
            addAtt(tbx, "xml:lang", null);
            addAtt(tbx, "xmlns:min", "http://www.tbxinfo.net/ns/min");
            addAtt(tbx, "xmlns:basic", "http://www.tbxinfo.net/ns/basic");
            //4 write stuff
            //---fileDesc
            XmlElement fileDesc = doc.CreateElement("fileDesc");
            AC(head, fileDesc, 2);
            //     --titleStmt
            XmlElement titleStmt = doc.CreateElement("titleStmt");
            AC(fileDesc, titleStmt, 3);
            //          --titel
            XmlElement titel = doc.CreateElement("title");
            AC(titleStmt, titel, 4);
            titel.InnerText = title;
            //---body
            text = doc.CreateElement("text");
            AC(tbx, text, 1);
            body = doc.CreateElement("body");
            AC(text, body, 2);
            //---from source
            from();
        }
        void from()
        {
            fromRels();
        }
        /// <summary>
        /// The counter advances only after a relation has been added. An exception is rethrown
        /// unchanged and stops the whole export.
        /// </summary>
        void fromRels()
        {
            int i = 0;
            foreach (RelIF rel in rels)
            {
                try
                {
                    addTermAllCuls(rel);
                    l.logProgSlow(i++);
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
        }
        #region XML-Technic
        void addAtt(XmlElement e, string k, string v)
        {
            XmlAttribute att_rec = doc.CreateAttribute(k);
            att_rec.Value = v;
            e.Attributes.Append(att_rec);
        }
        /// <summary>
        /// Returns the termSec rather than the term, so the overload below can hang transaction
        /// groups on it.
        /// </summary>
        XmlElement addText(XmlElement ls, string txt)
        {
            XmlElement ts = doc.CreateElement("termSec"); AC(ls, ts, 5);
            XmlElement term = doc.CreateElement("term"); AC(ts, term, 6);
            term.InnerText = txt;
            return ts;
        }
        void addText(XmlElement ls, TrmIF tb)
        {
            XmlElement ts = addText(ls, tb.Txt);
            addTagModi(ts, tb.ChangeUser, tb.ChangeDate);
            addTagOrig(ts, tb.CreateUser, tb.CreateDate);
        }
        XmlNode AC(XmlNode p, XmlNode c, int indent)
        {
            return p.AppendChild(c);
        }
        void addTagModi(XmlElement ts, string resp, DateTime dt)
        {
            addTag(ts,  "modification", resp, dt);
        }
        void addTagOrig(XmlElement ts, string resp, DateTime dt)
        {
            addTag(ts, "origination", resp, dt);
        }
        /// <summary>
        /// add transac-tag 
        /// </summary>
        /// <param name="ts">the element all transac-tags get appended to</param>
        /// <param name="type">modification or origination</param>
        void addTag(XmlElement ts, string type, string resp , DateTime dt)
        {
            //transacGrp
            XmlElement transacGrp = doc.CreateElement("transacGrp"); AC(ts, transacGrp, 6);
            //---transec
            XmlElement transac = doc.CreateElement("transac");
            transac.InnerText = type;
            addAtt(transac, "type", "transactionType");
            AC(transacGrp, transac, 7);
            //Note
            XmlElement transacNote = doc.CreateElement("transacNote");
            // A non-null auth overrides every per-term user, and "local" is used only when both
            // are null. With auth null and resp "editor", the note reads "editor".
            transacNote.InnerText = (auth ?? (resp ?? "local"));
            addAtt(transacNote, "type", "responsibility");
            AC(transacGrp, transacNote, 7);
            //---date
            XmlElement dateOrigin = doc.CreateElement("date");
            // Only the date part is written; the time of day is dropped.
            dateOrigin.InnerText = dt.ToString("yyyy-MM-dd");
            AC(transacGrp, dateOrigin, 7);
        }
        /// <summary>
        /// While this is true, a culture with no terms gets no langSec element.
        /// </summary>
        readonly bool skipEmptyCuls = true;
        void addTermSingleCul(XmlElement ce, Cul c, IEnumerable<TrmIF> terms)
        {
            // terms is enumerated once by Count() and again by the loop below.
            if (skipEmptyCuls && terms.Count() < 1)
            {
                return;
            }
            XmlElement ls = doc.CreateElement("langSec");
            addAtt(ls, "xml:lang", c.LngStr);
            AC(ce, ls, 4);
            //term loop
            foreach (var term in terms)
            {
                addText(ls, term);
            }
        }
        void addTermAllCuls(RelIF rel)
        {
            XmlElement ce = doc.CreateElement("conceptEntry");
            AC(body, ce, 3);
            // The concept id is the relation's RelID. The source langSec is always attempted, and
            // targets are added only when the relation contains that culture, in the order of
            // tgts.
            addAtt(ce, "id", rel.RelID.ToString());
            //source culture loop
            addTermSingleCul(ce, src, rel.TrmsByCul(src));
            //target culture loop
            for (int ci = 0; ci < tgts.Count; ci++)
            {
                if (rel.ContainsCul(tgts[ci]))
                {
                    addTermSingleCul(ce, tgts[ci], rel.TrmsByCul(tgts[ci]));
                }
            }
            #endregion
        }
    }
}
