/*
 * Finds the fuzzy matches of a source text among translation units: each unit whose source text is
 * at least MinSimilarity alike (q-gram similarity, 1 = equal) becomes a SimTrnTM, best match
 * first. The text is compared in the tag form the translation memory stores (Telvinia tags).
 */
using System.Collections.Generic;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Str;

namespace Telvinia.TE.DataSource
{
    public class SimTrnFindDelegate
    {
        public const double MinSimilarity = 0.5;
        public const string Method = "TM";

        public List<SimTrnTM> GetSimTrns(List<TUIF> tus, PrgSinkIF ps, string text, TEContentType ct, CulPair cp, string prj)
        {
            var ret = new List<SimTrnTM>();
            string src = StringOpsXML.TagXMLToTelviniaFF(ct, text);
            ps?.Reset(tus.Count);
            foreach (TUIF tu in tus)
            {
                if (ps != null && ps.CancellationPending)
                    return new List<SimTrnTM>();
                ps?.Inc();
                TxtPair tp = tu.TxtPair;
                double sim = src.DistQGrams(tp.Src);
                if (sim < MinSimilarity)
                    continue;
                TUVIF tgt = tu.TUVPair.Tgt;
                ret.Add(new SimTrnTM(Method, sim, tu.tmp, tp, tu.CulPair, tgt.prj, tu.ct, tgt.chd, tgt.chu));
            }
            ret.Sort();
            return ret;
        }
    }
}
