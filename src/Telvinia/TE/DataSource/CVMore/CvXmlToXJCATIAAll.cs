/*
 * Builds a combined TIAAll by running the screen converter and the text-list converter over the
 * same parsed XML aggregate. The two results are then wrapped under one source key.
 */
using System;
using System.Linq;
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource.CVMore
{
    public class CvXmlToXJCATIAAll : CvDocAbs<XROOTAgg, TIAAll>
    {
        public static readonly CvXmlToXJCATIAAll Instance = new CvXmlToXJCATIAAll();
        private CvXmlToXJCATIAAll() : base(new CvConf(FileExtEnum.xls, FmtEnum.jcatiaall))
        { }

        public override XROOTAgg Vers(TIAAll d, PrgSinkIF ps)
        {
            throw new NotImplementedException();
        }

        public override TIAAll Vice(XROOTAgg d, PrgSinkIF ps, DocHook<XROOTAgg, TIAAll> hook = null)
        {
            TIAImgs imgs = CvXmlToXJCATIAImg.Instance.Vice(d, ps);
            TIATL_s tls = CvXmlToXJCATIATL_.Instance.Vice(d, ps);
            // The first key of the aggregate becomes the source name of the combined document. An
            // empty aggregate makes First throw InvalidOperationException.
            return new TIAAll(d.Keys.First(), imgs, tls);
        }
    }
}
