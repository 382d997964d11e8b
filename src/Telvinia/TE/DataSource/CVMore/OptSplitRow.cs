/*
 * One split row of an optima document: its key, the separator before it, and its two language
 * cells.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using System.Collections.Generic;

namespace Telvinia.TE.DataSource.CVMore {
    public class OptSplitRow {
        public OptKey key { get; protected set; }
        public string lan01 { get; protected set; }
        public string lan02 { get; protected set; }
        public string Sep { get; protected set; }
        /// <summary>
        /// A new list on every read, with lan01 first and lan02 second, so changing it does not
        /// change the row.
        /// </summary>
        public List<string> culclls => new List<string> { this.lan01, this.lan02 };
        public OptSplitRow(OptKey key, string precsep, string lan01, string lan02) {
            this.lan01 = lan01;
            this.lan02 = lan02;
            this.Sep = precsep;
            this.key = key;
        }

       
        /// <summary>
        /// Shows only the key, so two rows with the same key look the same here.
        /// </summary>
        public override string ToString() {
            return key.ToString();
        }
    }
}
