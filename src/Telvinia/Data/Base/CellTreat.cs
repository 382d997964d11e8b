/*
 * Replaces substrings in cell text using the dictionaries of a VVReps: Vice applies its vices map
 * and Vers applies its verss map. CellTreatNL builds such a treatment from a single pair mapping
 * "\n" to "\r\n".
 */
using System.Collections.Generic;


namespace Telvinia.Data.Base
{
    /// <summary>   Can be substituted to the encoder in certain cases. </summary>
    public class CellTreatRepStr : CellTreat
    {
        readonly VVReps vvr;
        /// <summary>   Constructor. </summary>
        public CellTreatRepStr(VVReps vvr)
        {
            this.vvr = vvr;
        }
        /// <summary>
        /// Pairs are applied one after another in dictionary enumeration order, so a later key can
        /// match text that an earlier value inserted. With the pair "\n" to "\r\n", "a\nb" becomes
        /// "a\r\nb".
        /// </summary>
        private string replaceAll(string ss, Dictionary<string, string> dic)
        {
            string o = ss;
            foreach (var kvp in dic)
            {
                o = o.Replace(kvp.Key, kvp.Value);
            }
            return o;
        }
        /// <summary>   Vices. </summary>
        public override string Vice(string ss)
        {
            return replaceAll(ss, vvr.vices);
        }
        /// <summary>   Versus. </summary>
        public override string Vers(string ss)
        {
            return replaceAll(ss, vvr.verss);
        }
    }
    public class CellTreatNL : CellTreatRepStr
    {
        public CellTreatNL() : base(new VVReps(new Dictionary<string, string> { { "\n", "\r\n" } }))
        {
        }
    }
}
