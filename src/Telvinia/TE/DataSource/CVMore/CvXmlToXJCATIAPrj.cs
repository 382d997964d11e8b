/*
 * Reads the project info from the XML tree. Under the first project info tag it takes the first
 * HMI info tag. The inner texts of the child tags of its Screens and Textlists tags become the
 * screen and text list names. Its Name attribute and the aggregate's first key complete the
 * result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telvinia.Data.Base;
using Telvinia.Component;

namespace Telvinia.TE.DataSource.CVMore
{
    public class CvXmlToXJCATIAPrj : CvDocAbs<XROOTAgg, TIAPrjInf>
    {
        public static readonly CvXmlToXJCATIAPrj Instance = new CvXmlToXJCATIAPrj();
        private CvXmlToXJCATIAPrj() : base(new CvConf(FileExtEnum.xls, FmtEnum.jcatiaimg))
        { }

        public override XROOTAgg Vers(TIAPrjInf d, PrgSinkIF ps)
        {
            throw new NotImplementedException();
        }

        public override TIAPrjInf Vice(XROOTAgg d, PrgSinkIF ps, DocHook<XROOTAgg, TIAPrjInf> hook = null)
        {
            // Tags are found by fixed names, and each lookup takes only the first match.
            XTag ob = ((XTag)d.First)["TIAProjctInfo"].First();
            XTag lib = ob["ProjectLibrory"].First();
            XTag hmiInfo = ob["HMI_Info"].First();
            XTag screens = hmiInfo["Screens"].First();
            XTag tExts = hmiInfo["Textlists"].First();
            List<string> imgs = screens.ChildTags.Select(p => p.InnerText).ToList();
            List<string> tls = tExts.ChildTags.Select(p => p.InnerText).ToList();
            return new TIAPrjInf(d.Keys.First(), hmiInfo.Atts["Name"].Value, imgs, tls);
        }
    }
}
