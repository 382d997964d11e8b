using System;
using System.Collections.Generic;
using System.Linq;
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource.IntouchXml
{
    internal abstract class CvXmlToInt : CvDocAbs<XROOTAgg, IntDoc>
    {
        private readonly bool hasFonts;
        private readonly string tagArray;
        private readonly string tagPhrase;
        public const string FONTR = " Regular;";
        public const string FONTB = " Bold;";
        public const string FONTU = " Underline;";
        private static readonly TagWSXml nlxws = new TagWSXml("", "\r\n");
        public const string zzz = null;

        protected CvXmlToInt(string tagArray, string tagPhrase, bool hasFonts)
          : base(new CvConf(FileExtEnum.xml, FmtEnum.intouchxmlwin))
        {
            this.hasFonts = hasFonts;
            this.tagArray = tagArray;
            this.tagPhrase = tagPhrase;
        }

        public override XROOTAgg Vers(IntDoc itd, PrgSinkIF ps)
        {
            XROOT x = new XROOT(itd.Src.First);
            ((XTag)x).Add(new XTagXML("1.0", "utf-8", new TagWSXml("", "\r\n")));
            XTag xtag = new XTag(tagArray);
            foreach (string key in itd.aopPrps.Keys)
            {
                xtag.Add(new XAtt(key, itd.aopPrps[key]));
            }

            ((XTag)x).Add(xtag);
            if (itd.hasHeader)
            {
                xtag.Add(versHead(itd.Head));
            }

            foreach (IntRow intr in itd.Rows)
            {
                xtag.Add(versRow(intr));
            }

            return new XROOTAgg(x);
        }

        private XTag versHead(IntRow itr) => versRow(itr);

        private XTag versRow(IntRow itr)
        {
            XTag phrase = new XTag(tagPhrase, new XAtt[1]
            {
        new XAtt("Phrase", itr.src.text)
            });
            XTag element = new XTag("Translation", itr.tgt.text);
            element.ws = nlxws;
            phrase.Add(element);
            if (hasFonts)
            {
                phrase.Add(new XTag("TranslatedFontName", ((FontSimple)itr.tgt.font).Name));
                phrase.Add(new XTag("TranslatedFontProperty", versFS(itr.tgt.font.Prop)));
                phrase.Add(new XTag("TranslatedFontSize", ((FontSimple)itr.tgt.font).Size.ToString()));
                phrase.Add(new XTag("BaseFontName", ((FontSimple)itr.src.font).Name));
                phrase.Add(new XTag("BaseFontProperty", versFS(itr.src.font.Prop)));
                phrase.Add(new XTag("BaseFontSize", ((FontSimple)itr.src.font).Size.ToString()));
            }

            phrase.Add(new XTag("Context", itr.Context));
            phrase.Add(new XTag("PhraseID", itr.PhraseID));
            phrase.Add(new XTag("LanguageID", itr.src.langid.ToString()));
            phrase.Add(new XTag("ForeignLanguageID", itr.tgt.langid.ToString()));
            return phrase;
        }

        private string viceFS(string s) => s;

        private string versFS(string s) => s;

        private IntRow viceRow(XTag pi)
        {
            return new IntRow(viceSrc(pi), viceTgt(pi), pi.Element("Context").Value, pi.Element("PhraseID").Value);
        }

        private FontSimpleEx viceFntTgt(XTag pi)
        {
            return hasFonts ? new FontSimpleEx(pi.Element("TranslatedFontName").Value, viceFS(pi.Element("TranslatedFontProperty").Value), pi.Element("TranslatedFontSize").Value == "Can edit" ? 0.0f : float.Parse(pi.Element("TranslatedFontSize").Value)) : (FontSimpleEx)null;
        }

        private FontSimpleEx viceFntSrc(XTag pi)
        {
            return hasFonts ? new FontSimpleEx(pi.Element("BaseFontName").Value, viceFS(pi.Element("BaseFontProperty").Value), float.Parse(pi.Element("BaseFontSize").Value)) : (FontSimpleEx)null;
        }

        private IntCll viceSrc(XTag pi)
        {
            return new IntCll(pi.Attribute("Phrase").Value.useLF_RN(), viceFntSrc(pi), int.Parse(pi.Element("LanguageID").Value));
        }

        private IntCll viceTgt(XTag pi)
        {
            return new IntCll(pi.Element("Translation").Value.useLF_RN(), viceFntTgt(pi), int.Parse(pi.Element("ForeignLanguageID").Value));
        }

        public FmtEnum IntouchFmt => !hasFonts ? FmtEnum.intouchxmlalm : FmtEnum.intouchxmlwin;

        private List<IntRow> viceRows(
          XTag array,
          out IntRowHead head,
          PrgSinkIF ps,
          int max = int.MinValue)
        {
            List<IntRow> intRowList = new List<IntRow>();
            foreach (XTag xtag in array.Elements(tagPhrase))
            {
                if (ps.CancellationPending)
                {
                    ThrowCancelVice(string.Empty, ps.Index);
                }
                else if (max <= 0 || ps.Index != max)
                {
                    intRowList.Add(viceRow(xtag));
                    ps.Inc();
                }
                else
                {
                    break;
                }
            }

            head = (IntRowHead)null;
            if (intRowList.Count > 0 && intRowList[0].src.text.Equals("Do not edit"))
            {
                head = new IntRowHead(intRowList[0].src, intRowList[0].tgt, intRowList[0].Context, intRowList[0].PhraseID);
                intRowList.RemoveAt(0);
            }

            return intRowList;
        }

        public override IntDoc Vice(XROOTAgg ds, PrgSinkIF ps, DocHook<XROOTAgg, IntDoc> hook = null)
        {
            XTag root = (XTag)ds.First;
            ps.Reset("Converting Xml to Intouch");
            XTag element = root.Elements(tagArray).First<XTag>();
            IntRowHead head;
            List<IntRow> rows = viceRows(element, out head, ps);
            Dictionary<string, string> aopPrps = new Dictionary<string, string>();
            ((List<XAtt>)root.getChild(1).Atts).ForEach((Action<XAtt>)(p => aopPrps.Add(p.Name, p.Value)));
            return new IntDoc(((DocAgg<XROOT>)ds).Src.First, aopPrps, head, rows);
        }
    }
}
