/*
 * Holds one parsed command line: the leading command word, the flags given without a value, and
 * the key-value pairs, keyed by lower-cased names without the dash.
 */
using System.Collections.Generic;

namespace Telvinia.Data.Base
{
    public class Args
    {
     
        /// <summary>
        /// The command word that CLIDispatcher uses to look up the executor.
        /// </summary>
        public string first { get; protected set; }
        public List<string> ValNo { get; protected set; }
        public SortedDictionary<string, string> ValYs { get; protected set; }

        public Args(string first)
        {
            this.first = first;
            this.ValNo = new List<string>();
            this.ValYs = new SortedDictionary<string, string>();
        }
    }
}
