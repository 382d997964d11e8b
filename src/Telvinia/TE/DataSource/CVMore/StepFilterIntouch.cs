/*
 * InTouch filter step: it reads with the InTouch converter, takes keys from RowToKeyIntouch, and
 * maps sheet names to files through sheetToFile if one is set, or else through the Galaxy name
 * with the target culture.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.TE.DataSource.IntouchXml;
using System;

namespace Telvinia.TE.DataSource.CVMore {
    public class StepFilterIntouch : StepFilter<FilterSLDataIntouch> {
        public StepFilterIntouch(FilterSLDataIntouch d) : base(new PluginIntWin(), d, (d.sheetToFile == null ? (s => FilterSLData.GalaxyNameToFileNameWithCul(d.Culs.Tgt, s)) : new Func<string, string>(p => d.sheetToFile[p]))) { }

        public override string RowToKey(XlxRow r)
            => this.FilterSettings.TableFormat.RowToKeyIntouch(r);
    }
}
