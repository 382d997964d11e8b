/*
 * Checks a parsed Args against four lists: optional and mandatory flags that take no value, and
 * optional and mandatory keys that take a value. Each value key maps to a fixed list of accepted
 * values or, for mandatory keys, a function that builds the list on every check; a null entry
 * accepts any value. Validate passes only when every given flag and key is known and every
 * mandatory flag and key is present.
 */
using System.Collections.Generic;
using System.Linq;

namespace Telvinia.Data.Base
{
    public class ArgValidate
    {
        private readonly List<string> optVN;
        private readonly List<string> manVN;
        private readonly SortedDictionary<string, List<string>> optVY;
        private readonly SortedDictionary<string, System.Func<List<string>>> manVY;

        public ArgValidate(SortedDictionary<string, List<string>> optVY, List<string> optVN,
            SortedDictionary<string, System.Func<List<string>>> manVY, List<string> manVN)
        {
            this.optVN = optVN ?? new List<string>();
            this.manVN = manVN ?? new List<string>();
            this.optVY = optVY ?? new SortedDictionary<string, List<string>>();
            this.manVY = manVY ?? new SortedDictionary<string, System.Func<List<string>>>();
        }

        bool checkY(KeyValuePair<string, string> p)
        {
            // A pair passes when its key is optional or mandatory and its value is in that key's
            // list; for example, format=csv passes only if the format list contains csv.
            return this.optVY.ContainsKey(p.Key) && (this.optVY[p.Key] == null || this.optVY[p.Key].Contains(p.Value)) ||
                   this.manVY.ContainsKey(p.Key) && (this.manVY[p.Key] == null || this.manVY[p.Key]().Contains(p.Value));
        }

        bool checkN(string s)
        {
            return this.optVN.Contains(s) || this.manVN.Contains(s);
        }

        public bool Validate(Args a)
        {
            bool flagsKnown = a.ValNo.All(checkN);
            bool valuesKnown = a.ValYs.All(checkY);
            // Unknown keys fail the check even when every mandatory entry is present, and a
            // missing mandatory entry fails it even when every given key is known.
            bool mandatoryFlagsGiven = this.manVN.All(p => a.ValNo.Contains(p));
            bool mandatoryValuesGiven = this.manVY.Keys.All(p => a.ValYs.ContainsKey(p));
            return flagsKnown & valuesKnown & mandatoryFlagsGiven & mandatoryValuesGiven;
        }
    }
}
