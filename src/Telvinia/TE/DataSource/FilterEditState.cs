/*
 * Builds a filter that matches rows whose edit state for tgtCul is one of the given states.
 */
using Telvinia.Data.Base;
using System.Collections.Generic;
using System.Data;

namespace Telvinia.TE.DataSource
{
    public class FilterEditState : IFilter
    {
        readonly Cul tgtCul;
        public FilterEditState(List<EditState> ess, Cul tgtCul)
        {
            this.tgtCul = tgtCul;
            editStates = ess;
        }
        List<EditState> editStates { get; }

        /// <summary>
        /// List.Contains scans linearly using EditState equality; an empty list matches no row.
        /// </summary>
        public override bool lineDelegate(DataRow row)
        { return editStates.Contains(row.getEditState(tgtCul)); }
    }
}
