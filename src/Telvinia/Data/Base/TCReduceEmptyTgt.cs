/*
 * Builds a new term collection holding copies of only those relations that have at least one term
 * in the target culture given at construction.
 */
using System;
using System.Linq;
using Telvinia.Component;

namespace Telvinia.Data.Base
{
public class TCReduceEmptyTgt : TCReduce
{
    readonly Cul tgt;

    public TCReduceEmptyTgt(Cul tgt)
    {
        this.tgt = tgt;
    }

    public override TCIF Reduce(PrgSinkIF ps,TCIF tc)
    {
        var r =
            new TermColl(()=>ExString .exFmt("reduced by Empty Target {0}",tgt));
        foreach (var rel in tc.Rels)
        {
            // For example, with a German tgt, a relation holding only English terms is not copied.
            if(rel.TrmsByCul(tgt).Count()>0)
                r.AddCopy(rel);
        }
        return r;
    }
}
}
