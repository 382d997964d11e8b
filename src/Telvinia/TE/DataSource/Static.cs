using System.Collections.Generic;
using System.Linq;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Str;

namespace Telvinia.TE.DataSource
{
    public static class Static
    {
        /// <summary>
        /// Compression of a database: translations of the reference culture whose texts are equal
        /// but for their numbers ("Motor 1", "Motor 2"), with the same content type and length
        /// reference, are shown as one row: each gets the tid of the first of them (lowest tid) as
        /// compressid; case is ignored unless useCase. When the numbers of a text do not map one to
        /// one onto those of the first ("1 of 2" - "2 of 2"), the group is ambiguous: the text is
        /// compressed and the group marked when amb, else the text stays a row of its own.
        /// </summary>
        public static TrnGrp CompressTranslations(TrnGrp pack, PrgSinkIF ps, bool useCase, bool amb, Cul culRef)
        {
            var firsts = new Dictionary<(string, TEContentType, string), Trn>();
            ps.Reset(pack.trns.Count);
            foreach (Trn t in pack.trns.OrderBy(p => p.tid))
            {
                ps.Inc();
                string txt = useCase ? t.txt : t.txt.ToLower(culRef);
                var key = (TEA.ForComp(txt), t.ct, t.lengthref ?? string.Empty);
                if (!firsts.TryGetValue(key, out Trn first))
                {
                    firsts.Add(key, t);
                    continue;
                }
                bool isamb = StringOpsNum.HasAmbiguousSubstitution(first.txt.getNumSplit(), t.txt.getNumSplit());
                if (isamb && !amb)
                    continue;
                t.compressid = first.tid;
                t.ambiguous = isamb;
                first.ambiguous |= isamb;
            }
            return pack;
        }
    }
}
