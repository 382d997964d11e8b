/*
 * Collects an error level together with exceptions, each tagged with whether it was already
 * reported. Append and + never change an instance: they build a new one whose level is the more
 * severe of the two and whose list joins both lists. The sequence constructor folds any number of
 * them the same way, starting from EMPTY.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static Telvinia.Component.exErrLvl;

namespace Telvinia.Component
{
    public class ActionErrors
    {
        public static readonly ActionErrors EMPTY
            = new ActionErrors(ErrLvl.NONE, Array.Empty<Exception>());

        public ActionErrors(ErrLvl lvl, params Exception[] es)
            : this(lvl, es.AsEnumerable())
        { }
        public ActionErrors(ErrLvl lvl, IEnumerable<Exception> es)
            : this(lvl, false, es)
        { }
        public ActionErrors(ErrLvl lvl, bool reported, params Exception[] es)
            : this(lvl, reported, es.AsEnumerable())
        { }
        public ActionErrors(ErrLvl lvl, bool reported, IEnumerable<Exception> es)
            : this(lvl, es.Select(p => (reported, p)))
        { }

        List<(bool reported, Exception exc)> Excs { get; }
            = new List<(bool reported, Exception exc)>();
        /// <summary>
        /// Excs is filled by its initializer before this body runs, so AddRange always has a list
        /// to add to. The level is taken as given and is not derived from the exceptions.
        /// </summary>
        public ActionErrors(ErrLvl lvl, IEnumerable<(bool reported, Exception exc)> es)
        {
            this.Lvl = lvl;
            Excs.AddRange(es);
        }
        /// <summary>
        /// An empty sequence yields the NONE level and no exceptions, because the fold then just
        /// returns EMPTY.
        /// </summary>
        public ActionErrors(IEnumerable<ActionErrors> aes)
        {
            var all = aes.Aggregate(EMPTY, (acc, p) => acc.Append(p));
            this.Lvl = all.Lvl;
            Excs.AddRange(all.Excs);
        }
        public ActionErrors Append(ActionErrors ae) =>
            new ActionErrors(MostScevere(Lvl, ae.Lvl), Excs.exAppendNew(ae.Excs));

        public ErrLvl Lvl { get; }
        /// <summary>
        /// Only the level is checked, so an instance at NONE that still holds exceptions counts as
        /// empty.
        /// </summary>
        public bool isEmpty => Lvl.isSeverityEQ(ErrLvl.NONE);
        public bool hasError => Lvl.isSeverityGE(ErrLvl.Exception);
        public bool isFatal => Lvl.isSeverityGE(ErrLvl.Fatal);
        public string Msgs => Excs.Count >= 1
            ? Excs.Select(p => $"{(p.reported ? '⚠' : '☠')}{p.exc.Message}"
                ).exLinJoin()
            : "No Errors";

        public static ActionErrors operator +(ActionErrors o1, ActionErrors o2) => o1.Append(o2);


    }
}
