/*
 * Reads one text list per XML tree in the aggregate. For each key, in key order, it follows
 * Document, the text list tag, AttributeList and Name, takes the inner text as the list name, and
 * numbers the lists from 0. The result keeps the keys next to the lists.
 */
using Telvinia.Data.Base;
using System;
using System.Collections.Generic;
using System.Linq;
using Telvinia.Component;

namespace Telvinia.TE.DataSource.CVMore
{
    public class CvXmlToXJCATIATL_ : CvDocAbs<XROOTAgg, TIATL_s>
    {
        public static readonly CvXmlToXJCATIATL_ Instance = new CvXmlToXJCATIATL_();
        private CvXmlToXJCATIATL_() : base(new CvConf(FileExtEnum.xls, FmtEnum.jcatiatl))
        { }

        public override XROOTAgg Vers(TIATL_s d, PrgSinkIF ps)
        {
            throw new NotImplementedException();
        }

        public override TIATL_s Vice(XROOTAgg d, PrgSinkIF ps, DocHook<XROOTAgg, TIATL_s> hook = null)
        {
            List<TIATL_> lgs = new System.Collections.Generic.List<TIATL_>();
            int i = 0;
            foreach (string k in d.Keys)
            {
                // Each step takes only the first matching child tag.
                string name = d[k]["Document"].First()["Hmi.TextGraphicList.TextList"].First()["AttributeList"].First()["Name"].First().InnerText;
                lgs.Add(new TIATL_(i++, name));
            }
            return new TIATL_s(d.Keys, lgs);
        }
    }
}
