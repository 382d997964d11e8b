/*
 * Maps TBX XML trees to tbxRequest objects and back. Element names for the root, header, concept
 * entry, language section and term group come from a MartifConfig, so one class serves several TBX
 * dialects. Vice walks the first document down through concept entries, language sections and term
 * groups, building conceptEntry, langSec and term objects; Vers rebuilds the tree with the same
 * nesting. Two flags decide whether ids are read from the file or replaced with fresh GUIDs.
 * CvCsToComTBX pairs a dialect instance with an XML reader and writer whose line layout is set per
 * tag name.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Telvinia;
using Telvinia.Component;

namespace Telvinia.Data.Base
{
    public class CvXMLToBody2 : CvDocAbs<XROOTAgg, tbxRequest>
    {
        public MartifConfig mfs { get; private set; }
        private readonly bool allowMissingTigID;
        private readonly bool replaceIdsWithnewOnes;
        protected CvXMLToBody2(MartifConfig mfs, bool allowMissingTigID = false, bool replaceIdsWithnewOnes = false) : base(new CvConf(FileExtEnum.xml, FmtEnum.tbx))
        {
            this.mfs = mfs;
            this.allowMissingTigID = allowMissingTigID;
            this.replaceIdsWithnewOnes = replaceIdsWithnewOnes;
        }

        /// <summary>
        /// Set from the request at the start of Vers and read by versTrg, so it must be assigned
        /// before any term group is written.
        /// </summary>
        private string auth = null;
        public override tbxRequest Vice(XROOTAgg roots, PrgSinkIF ps, DocHook<XROOTAgg, tbxRequest> hook = null)
        {
            XROOT root = roots.First;
            // The description is the text of the p element under the header, fileDesc and
            // sourceDesc.
            var descs = root.SelectSingleNode(mfs.rootTag).SelectSingleNode(mfs.headTag).SelectSingleNode("fileDesc")
                .SelectSingleNode("sourceDesc").SelectSingleNode("p").InnerText;
            var body = root.SelectSingleNode(mfs.rootTag).SelectSingleNode("text").SelectSingleNode("body");
            var atts = body.Atts.Select(p => new KeyValuePair<String, String>(p.Name, p.Value)).ExtoDicNrm();
            // Only href and schematypens are kept from each xml-model instruction; Vers always
            // writes type back as application/xml.
            var models = root.SelectNodes("xml-model").Select(p => new tbxModel(p.Atts["href"].Value, p.Atts["schematypens"].Value)).ToList();
            var ret = new TBXbody(descs, root.Src.First, models, atts);
            foreach (var p in body.SelectNodes(mfs.ceTag))
            {
                ret.Rows.Add(viceCE(p));
            }

            return new tbxRequest(ret, null, null);
        }

        public override XROOTAgg Vers(tbxRequest req, PrgSinkIF ps)
        {
            auth = req.auth;
            var root = new XROOT(req.body.Src.First);
            // The XML declaration goes first, then the xml-model instructions, then the root
            // element; this fixes their order in the output.
            root.Add(new XTagXML());
            foreach (var m in req.body.models)
            {
                XTag mod = new XTag("xml-model") { isQm = true };
                mod.Atts.Add("href", m.href);
                mod.Atts.Add("type", "application/xml");
                mod.Atts.Add("schematypens", m.schema);
                root.Add(mod);
            }
            root.Add(versMtf(req.body, req.srcCul, req.body.dsc));

            return new XROOTAgg(root);
        }
        XTag versMtf(TBXbody bd, Cul src, string dsc)
        {
            var mt = new XTag(mfs.rootTag);
            mt.Atts.Add("type", "TBX");

            mt.Atts.Add("xml:lang", src.Name);
            var mh = mt.Add(mfs.headTag);
            var mf = mh.Add("fileDesc");
            var mti = mf.Add("titleStmt");
            // The title is written from the body's source name; Vice does not read a title back.
            mti.Add("title", bd.Src.First);
            var mti2 = mf.Add("sourceDesc");
            mti2.Add("p", dsc);
            var te = mt.Add("text").Add("body");
            te.Atts.AddRange(bd.atts.Select(p => new XAtt(p.Key, p.Value)));

            foreach (var t in bd.Rows)
            {
                te.Add(versCE(t));
            }
            return mt;
        }


        conceptEntry viceCE(XTag te)
        {
            // With replaceIdsWithnewOnes set, every concept gets a new GUID; otherwise the id
            // attribute is used as it stands.
            var ltm = new conceptEntry(replaceIdsWithnewOnes ? Guid.NewGuid().ToString() : te.Atts["id"].Value);
            foreach (var ls in te.SelectNodes(mfs.lngTag))
            {
                ltm.Add(viceLS(ls));
            }
            return ltm;
        }

        XTag versCE(conceptEntry ce)
        {
            var te = new XTag(mfs.ceTag);
            te.Atts.Add("id", ce.id.ToString());
            foreach (var ls in ce.Culs)
            {
                te.Add(versLS(ce[ls]));
            }
            return te;
        }

        langSec viceLS(XTag ls)
        {
            // The culture is read from the xml:lang value, and versLS writes it back from
            // cul.IetfLanguageTag.
            var lsObj = new langSec(CulFac.FromIETF(ls.Atts["xml:lang"].Value, false));
            foreach (var tg in ls.SelectNodes(mfs.tTag))
            {
                lsObj.Add(viceTig(tg));
            }
            return lsObj;
        }

        XTag versLS(langSec ls)
        {
            var ls_x = new XTag(mfs.lngTag);
            ls_x.Atts.Add("xml:lang", ls.cul.IetfLanguageTag);
            foreach (var tm in ls.Terms)
            {
                ls_x.Add(versTig(tm));
            }
            return ls_x;
        }


        term viceTig(XTag tig)
        {
            var tm = new term();
            // Children are handled by name, and any name not listed below makes it throw. If a
            // group holds more than one term element, the last one sets txt and id.
            foreach (var x in tig.ChildTags)
            {
                if (x.Name == "term")
                {
                    tm.txt = x.InnerText;
                    if (allowMissingTigID)
                    {
                        // When ids may be missing, a term gets a new GUID if replacement is on or
                        // it has no id attribute; otherwise it keeps its own id.
                        tm.id = replaceIdsWithnewOnes || !x.Atts.ContainsAtt("id") ? Guid.NewGuid().ToString() : x.Atts["id"].Value;
                    }
                    else
                    {
                        tm.id = replaceIdsWithnewOnes ? Guid.NewGuid().ToString() : x.Atts["id"].Value;
                    }
                }
                else if (x.Name == "termNote")
                {
                    tm.termnotes.Add(x.Atts["type"].Value, x.InnerText);
                }
                else if (x.Name == "descrip")
                {
                    tm.descs.Add(x.Atts["type"].Value, x.InnerText);
                }
                else if (x.Name == "descripGrp")
                {
                    // Each child of a descripGrp is stored flat in descs by its type, so versTig
                    // writes it back as a plain descrip tag.
                    foreach (var dg in x.ChildTags)
                    {
                        tm.descs.Add(dg.Atts["type"].Value, dg.InnerText);
                    }
                }
                else if (x.Name == "transacGrp")
                {
                    tm.tas.Add(viceTrg(x));
                }
                else if (x.Name == "admin")
                {
                    // admin and ref children are skipped, and versTig does not write them back.
                    continue;
                }
                else if (x.Name == "ref")
                {
                    continue;
                }
                else throw null;
            }
            return tm;
        }

        /// <summary>
        /// Virtual so a subclass can change how a term group is written. The order is term, then
        /// termNotes, then descrips, then transaction groups.
        /// </summary>
        virtual protected XTag versTig(term trm)
        {
            var tnm = mfs.tTag;

            var tig = new XTag(tnm);
            var term = tig.Add("term", trm.txt);
            term.Atts.Add("id", trm.id);
            foreach (var x in trm.termnotes)
            {
                var tnote = tig.Add("termNote", x.Value);
                tnote.Atts.Add("type", x.Key);
            }
            foreach (var desn in trm.descs)
            {
                var dg = tig.Add("descrip", desn.Value);
                dg.Atts.Add("type", desn.Key);
            }

            foreach (var ta in trm.tas)
            {
                tig.Add(versTrg(ta));
            }

            return tig;
        }
        transacGrp viceTrg(XTag tag)
        {
            var t = tag.SelectSingleNode("transac");
            var tn = tag.SelectSingleNode("transacNote");
            var da = tag.SelectSingleNode("date");
            // The transac type attribute must be one of MartifBase.trgTypes; otherwise the group
            // is rejected by throwing.
            if (!MartifBase.trgTypes.Contains(t.Atts["type"].Value))
                throw null;
            // The transac text is converted to transac_Type by name, and the date is parsed with
            // DateTime.Parse, which uses the current culture.
            var ret = new transacGrp()
            {
                transac = ExEnum.toEnum<transac.transac_Type>(t.InnerText),
                transacNote = tn.InnerText,
                date = DateTime.Parse(da.InnerText)
            };
            return ret;
        }

        protected XTag versTrg(transacGrp tag)
        {
            XTag ret = new XTag("transacGrp");
            XTag t = ret.Add("transac", tag.transac.ToString());
            t.Atts.Add("type", "transactionType");
            // The responsibility note prefers the request's auth, then the stored note, then
            // "local": with auth null and no stored note, it is "local".
            XTag tn = ret.Add("transacNote", this.auth ?? tag.transacNote ?? "local");
            tn.Atts.Add("type", "responsibility");
            XTag da = ret.Add("date", tag.date.exFmtTBX());
            return ret;
        }

        /// <summary>
        /// These are shared converters, one per dialect. iate is the same object as iso2008, and of
        /// these instances only iso2019 accepts term elements without an id.
        /// </summary>
        public static readonly CvXMLToBody2 iso2008 = new CvXMLToBody2(MartifConfig.mfs_iso2008);
        public static readonly CvXMLToBody2 iate = iso2008;
        public static readonly CvXMLToBody2 ms = new CvXMLToBody2(MartifConfig.mfs_ms);
        public static readonly CvXMLToBody2 iso2019 = new CvXMLToBody2(MartifConfig.mfs_iso2019,true);

    }

    public class CvCsToComTBX : CvCsToComAbs<XROOTAgg, tbxRequest>
    {
        private readonly CvXMLToBody2 app;

        private static readonly SortedDictionary<string, XMLNewLineEnum> dic = new SortedDictionary<string, XMLNewLineEnum>();
        /// <summary>
        /// Static field initializers, including XML below, run before this body, so the table is
        /// filled only after it has been passed to the CvCsToXml constructor.
        /// </summary>
        static CvCsToComTBX()
        {
            // Leaf-like tags get newlines outside only; container tags also get them inside. The
            // lists hold both the martif-era and the tbx-era element names. A name appearing twice
            // would make dic.Add throw during type initialization.
            foreach (var t in new[] { "xml", "xml-model", "title", "p", "term", "termNote", "descrip", "transac", "transacNote", "date" }) dic.Add(t, XMLNewLineEnum.outerOnly);
            foreach (var t in new[] { "martif", "tbx", "martifHeader", "tbxHeader", "fileDesc", "titleStmt", "sourceDesc", "text", "body", "termEntry", "conceptEntry", "langSet", "langSec", "tig", "termSec", "transacGrp" }) dic.Add(t, XMLNewLineEnum.outerAndInner);
        }
        public static readonly CvCsToXml XML = new CvCsToXml(XmlWsEnum.Generate, dic, XMLConf.DTX, null);

        public CvCsToComTBX(CvXMLToBody2 app) : base(FileAggregatorSingleFile.I, FileExtEnum.xml, FmtEnum.tbx)
        {
            this.app = app;
        }

        protected override CvIFDoc<StreamSourceIF, XROOTAgg> cvRaw => XML;
        protected override CvIFDoc<XROOTAgg, tbxRequest> cvApp => app;
        /// <summary>
        /// No converter is supplied for the common-document stage.
        /// </summary>
        protected override CvIFDoc<tbxRequest, CommonDoc> cvCom => null;

        public static CvCsToComTBX iso2019 = new CvCsToComTBX(CvXMLToBody2.iso2019);
        public static CvCsToComTBX iso2008 = new CvCsToComTBX(CvXMLToBody2.iso2008);
    }

}
