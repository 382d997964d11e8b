/*
 * Creates an Intouch filter step from a JSON step when Params.srcfmt is "intouchxmlwin", otherwise
 * returns null.
 */
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource.CVMore
{
    public class StepFilterFac
    {
        public static StepBase FromJSON(JObj jo)
        {
            var prms = jo["Params"] as JObj;
            if ((prms["srcfmt"] as JStr).s != "intouchxmlwin")
                return null;

            return new StepFilterIntouch(FilterSLDataIntouch.FromJSON(jo));
        }
    }
}
