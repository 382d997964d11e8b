/*
 * Converts between an XML tag tree and a TmxBody holding translation units. Vers writes a tmx
 * element with version 1.4, a header that carries the source language, tool data and timestamps,
 * and a body with one tu per unit. Each tu has content-type and temporary props and one tuv per
 * culture. Vice reads the tu elements from body and the source culture from the header's srclang
 * attribute. The single-argument overloads pass a null progress sink to the full forms.
 */
using System;
using System.Linq;
using Telvinia.Component;

namespace Telvinia.Data.Base
{
    public class CvXMLToTmx:CvIFDoc<XTag,TmxBody>
    {
        public static readonly CvXMLToTmx I = new CvXMLToTmx();

        CvXMLToTmx() { }

        public XTag Vers(TmxBody d)
        {
            return Vers(d, null);
        }
        public TmxBody Vice(XTag r)
        {
            return Vice(r, null);
        }
        private const string tmx = "tmx";
        private const string body = "body";
        private const string header = "header";
        private const string tu = "tu";
        private const string tuv = "tuv";
        private const string prop = "prop";
        private const string seg = "seg";

        private const string lang = "lang";
        private const string version ="version";
        private const string projectid ="x-projectid";
        private const string tmorigin = "x-tmorigin";
        private const string type = "type";
        private const string contenttype = "x-contenttype";
        private const string projectname = "x-projectname";
        private const string istemporary = "x-istemporary";
        private const string tuid = "tuid";
        private const string creationtool ="creationtool";
        private const string creationtoolversion ="creationtoolversion";
        private const string PlainText = "PlainText";
        private const string datatype = "datatype";
        private const string segtype ="segtype";
        private const string sentence = "sentence";
        private const string adminlang = "adminlang";
        private const string srclang ="srclang";
        private const string otmf ="o-tmf";
        private const string Memory = "Memory";
        private const string creationdate ="creationdate";
        private const string creationid = "creationid";
        private const string changedate ="changedate";
        private const string changeid ="changeid";

       private const string tmxx = "";
        /// <summary>
        /// Units are read before the header. The source culture is taken from the srclang attribute
        /// through CulFac.FromIETF.
        /// </summary>
        public TmxBody Vice(XTag d, PrgSinkIF ps, DocHook<XTag, TmxBody> hook = null)
        {
            TmxBody r = new TmxBody();
            XTag b = d.SelectSingleNode(body);
            XTag h = d.SelectSingleNode(header);
            foreach (XTag xtu in b.SelectNodes(tu))
            {
                r.tus.Add(this.viceTU(xtu));
            }
            r.SrcCul = CulFac.FromIETF(h.Atts[srclang].Value, false);
            return r;
        }

        public XTag Vers(TmxBody d, PrgSinkIF ps)
        {
            // The header is added before the body, the element order TMX requires.
            XTag r = new XTag(tmx, new XAtt(version, "1.4"));
            r.Add(versHeader( d));
            XTag b = r.Add(body);
            foreach (TUIF m in d.tus)
            {
                b.Add(versTU(m));
            }
            return r;
        }
        /// <summary>
        /// tuid is the unit's Guid as text. The two props store the content type and the temporary
        /// flag through ToString, and viceTU parses them back with toContentType and bool.Parse.
        /// </summary>
        public XTag versTU(TUIF dtu)
        {
            XTag r = new XTag(tu);
            r.Atts.Add(tuid, dtu.tuid.ToString());
            r.Add(new XTag(prop,  dtu.ct.ToString(), new XAtt(type, contenttype)));
            r.Add(new XTag(prop, dtu.tmp.ToString(), new XAtt(type, istemporary)));

            foreach (Cul c in dtu.Culs)
            {
                r.Add(versTuv(c, dtu[c]));
            }
            return r;
        }

        /// <summary>
        /// Each lookup takes the first prop whose type attribute matches. A missing prop makes
        /// First throw InvalidOperationException, and a tuid that is not a Guid makes the Guid
        /// constructor throw FormatException.
        /// </summary>
        public TUIF viceTU(XTag xtu)
         {
           
           TEContentType ct = xtu[prop].Where(p => p.Atts[type].Value.Equals(contenttype)).First().Value.toContentType();
           bool tmp = bool.Parse(xtu[prop].Where(p => p.Atts[type].Value.Equals(istemporary)).First().Value);

           TUIF tu = new TUTMX(new Guid(xtu.Atts[tuid].Value), ct, tmp);
           foreach (XTag xtuv in xtu.SelectNodes(tuv)){
               var (c, tuv) = this.viceTuv(xtuv);
               tu.Add(c, tuv);
           }
           return tu;
        }
       private XTag versTuv(Cul c, TUVIF dtuv)
       {

           // Dates are written in TMX form by PFDTTMX, and the language code is the culture's
           // Name.
           XTag r = new XTag(tuv){
                                   Atts = {
                                      {lang, c.Name},
                                      {creationdate, PFDTTMX.ExTMXToString(dtuv.crd)},
                                      {creationid, dtuv.cru},
                                      {changedate, PFDTTMX.ExTMXToString(dtuv.chd)},
                                      {changeid, dtuv.chu}
                                    }
                                 };
           r.Add(seg, dtuv.txt);
            return r;
       }
       private (Cul c, TUVIF dtuv)viceTuv(XTag xTuv)
        {
            Cul c = CulFac.FromIETF(xTuv.Atts[lang].Value, false);
            DateTime crd = PFDTTMX.ExTMXFromString(xTuv.Atts[creationdate].Value);
            string cru = xTuv.Atts[creationid].Value;
            DateTime chd = PFDTTMX.ExTMXFromString(xTuv.Atts[changedate].Value);
            string chu = xTuv.Atts[changeid].Value;
            String txt = xTuv.SelectSingleNode(seg).InnerText;
            return (c, TUV.FromTMX(txt, chd, chu, crd, cru));
        }

       private XTag versHeader(TmxBody d) { 
           // One timestamp, taken in UTC, serves as both the creation date and the change date of
           // the header.
           string t = PFDTTMX.ExTMXToString(DateTime.Now.ToUniversalTime());
           XTag r = new XTag(header);
           
           // The projectid prop is written without text.
           r.Add(new XTag(prop, new XAtt(type, projectid)));
           r.Add(new XTag(prop, d.TMOrigin, new XAtt(type, tmorigin)));
           r.Atts.Add(creationtool, "TELVINIA Translation Editor");
           r.Atts.Add(creationtoolversion, "3.x");
           r.Atts.Add(datatype, PlainText);
           r.Atts.Add(segtype, sentence);
           r.Atts.Add(adminlang, "de-DE");
           r.Atts.Add(srclang, d.SrcCul.Name);
           r.Atts.Add(otmf, Memory);
           r.Atts.Add(creationdate, t);
           r.Atts.Add(creationid, String.Empty);
           r.Atts.Add(changedate, t);
           r.Atts.Add(changeid, string.Empty);

           return r;
       }
       private void viceHeader(XTag header) { }
    }
}
