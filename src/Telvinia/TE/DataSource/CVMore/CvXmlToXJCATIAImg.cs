/*
 * Extracts screen names from parsed XML. Each key of the aggregate is one document, and it
 * contributes one TIAImg, numbered in key order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telvinia.Data.Base;
using Telvinia.Component;

namespace Telvinia.TE.DataSource.CVMore
{
    public class CvXmlToXJCATIAImg : CvDocAbs<XROOTAgg, TIAImgs>
    {
        public static readonly CvXmlToXJCATIAImg Instance = new CvXmlToXJCATIAImg();
        private CvXmlToXJCATIAImg() : base(new CvConf(FileExtEnum.xls, FmtEnum.jcatiaimg))
        { }

        public override XROOTAgg Vers(TIAImgs d, PrgSinkIF ps)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Checks in fixed priority: a document that contains both a Screen and a ScreenPopup tag
        /// is read as Screen. If none of the three tags is present, throw null raises a
        /// NullReferenceException, which aborts the whole conversion.
        /// </summary>
        private string getScreenTag(XTag doc)
        {
            if (doc.ContainsTag("Hmi.Screen.Screen"))
            {
                return "Hmi.Screen.Screen";
            }else if (doc.ContainsTag("Hmi.Screen.ScreenPopup"))
            {
                return "Hmi.Screen.ScreenPopup";
            }else if (doc.ContainsTag("Hmi.Screen.ScreenTemplate"))
            {
                return "Hmi.Screen.ScreenTemplate";
            }else
            {
                throw null;
            }
        }

        public override TIAImgs Vice(XROOTAgg d, PrgSinkIF ps, DocHook<XROOTAgg, TIAImgs> hook = null)
        {
            List<TIAImg> lgs = new List<TIAImg>();
            int i = 0;
            foreach (string k in d.Keys)
            {
                // Each step takes the first match, so a missing Document, AttributeList or Name
                // tag makes First throw rather than skip the key.
                XTag doc = d[k]["Document"].First();
                XTag as1 = doc[getScreenTag(doc)].First()["AttributeList"].First();
                string name = as1["Name"].First().InnerText;
                // IDs count up from 0 per call. For keys "a","b", the results are TIAImg(0, name
                // of a) and TIAImg(1, name of b).
                lgs.Add(new TIAImg(i++, name));
            }

            return new TIAImgs(d.Keys, lgs);
        }
    }
}
