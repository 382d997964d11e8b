/*
 * Keeps only the relations whose source-culture terms were counted at least once by a TermCounter
 * run against the data source ds. The counts come from the Individual map of the count result,
 * keyed by term UID. Each relation that passes is copied into a fresh TermColl.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telvinia.Component;

namespace Telvinia.Data.Base
{
public class TCReduceUnusedRels : TCReduce
{
    readonly bool lower;
    readonly DSIF ds;
    readonly List<Cul> srcs;
    public TCReduceUnusedRels(bool lower, DSIF ds, List<Cul> srcs)
    {
        this.srcs = srcs;
        this.ds = ds;
        this.lower = lower;
    }

    public override TCIF Reduce(PrgSinkIF ps,TCIF tc)
    {
        var termCounter =new TermCounter (lower);
        var tcrf= termCounter.Count(ps,ds, tc, srcs);
        var cnts = tcrf.Individual;
        var r =
            new TermColl(()=>ExString .exFmt("reduced by Unused Entries by {0}",ds));
        foreach (var rel in tc.Rels)
        {
            // A term absent from cnts counts as zero, so a relation is dropped when none of its
            // terms in srcs has a positive count.
            if (rel.TrmsByCul(srcs).Any(p => cnts.ContainsKey(p.UID) && cnts[p.UID] > 0))
                r.AddCopy(rel);
        }
        return r;
    }
}
}
