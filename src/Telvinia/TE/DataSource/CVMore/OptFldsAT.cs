/*
 * A fixed audit trail folder layout below GalaxyFolder: "AuditTrail Produktion" with subfolders 01
 * to 08 and logs, and "AuditTrail Angebot" with 01 to 04. Every path is recomputed from
 * GalaxyFolder on each access.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using System.Collections.Generic;
using System.IO;

namespace Telvinia.TE.DataSource.CVMore {
    public abstract class OptFldsAT : FldsBase {
        /// <summary>
        /// Every derived folder set reports an audit trail.
        /// </summary>
        public bool hasAT => true;
        public abstract string GalaxyFolder { get; }
        public string atpro => Path.Combine(this.GalaxyFolder, "AuditTrail Produktion");
        public string atpro01 => Path.Combine(this.atpro, "01");
        public string atpro02 => Path.Combine(this.atpro, "02");
        public string atpro03 => Path.Combine(this.atpro, "03");
        public string atpro04 => Path.Combine(this.atpro, "04");
        public string atpro05 => Path.Combine(this.atpro, "05");
        public string atpro06 => Path.Combine(this.atpro, "06");
        public string atpro07 => Path.Combine(this.atpro, "07");
        public string atpro08 => Path.Combine(this.atpro, "08");
        public string atproLOG => Path.Combine(this.atpro, "logs");
        public string atvtr => Path.Combine(this.GalaxyFolder, "AuditTrail Angebot");
        public string atvtr01 => Path.Combine(this.atvtr, "01");
        public string atvtr02 => Path.Combine(this.atvtr, "02");
        public string atvtr03 => Path.Combine(this.atvtr, "03");
        public string atvtr04 => Path.Combine(this.atvtr, "04");
        /// <summary>
        /// Returns the 15 paths: the Angebot root and its four subfolders, then the Produktion
        /// root, its eight subfolders and logs.
        /// </summary>
        public override List<string> All => new List<string> { this.atvtr, this.atvtr01, this.atvtr02, this.atvtr03, this.atvtr04, this.atpro, this.atpro01, this.atpro02, this.atpro03, this.atpro04, this.atpro05, this.atpro06, this.atpro07, this.atpro08, this.atproLOG };

        public OptFldsAT(string main) : base(main) { }
        
    }
}
