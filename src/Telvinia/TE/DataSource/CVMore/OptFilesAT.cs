/*
 * Builds every path for one AT file inside the AT folder set, from a base name and an extension,
 * computing each path anew on every read. The 03, 02, 06 and 07 folders get the name with an xlsx
 * ending. The 04, 01, 05 and 08 folders keep the file's own extension. The three log paths all go
 * into atproLOG.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Resources;
using System.IO;

namespace Telvinia.TE.DataSource.CVMore {
    public class OptFilesAT {
        public OptFldsAT Folders { get; }
        public FileExtEnum atExt { get; }
        public string atFNwoExt { get; }
        /// <summary>
        /// The base name plus the dot ending of atExt.
        /// </summary>
        public string atFNwExt => this.atFNwoExt + this.atExt.toDotEnding();
        public string atFNwXLSX => this.atFNwoExt + FileExtEnum.xlsx.toDotEnding();
        /// <summary>
        /// Fills the base name into the {0} slot, so a base name of A1 gives Linefeeds.A1.log.
        /// </summary>
        public string LinefeedLogName => "Linefeeds.{0}.log".exFmt(this.atFNwoExt);
        public string FNLogLen => "Längen.{0}.log".exFmt(this.atFNwoExt);
        public string FNLogMinus => "Minusse.{0}.log".exFmt(this.atFNwoExt);
        public string help03vtr => Path.Combine(this.Folders.atvtr03, this.atFNwXLSX);
        public string help04vtr => Path.Combine(this.Folders.atvtr04, this.atFNwExt);


        public string help01 => Path.Combine(this.Folders.atpro01, this.atFNwExt);
        public string help02 => Path.Combine(this.Folders.atpro02, this.atFNwXLSX);
        public string help03 => Path.Combine(this.Folders.atpro03, this.atFNwXLSX);
        public string help04 => Path.Combine(this.Folders.atpro04, this.atFNwExt);
        public string help05LF => Path.Combine(this.Folders.atpro05, this.atFNwExt);
        public string help06LEN1 => Path.Combine(this.Folders.atpro06, this.atFNwXLSX);
        public string help07LEN2 => Path.Combine(this.Folders.atpro07, this.atFNwXLSX);
        public string help08INJEKT => Path.Combine(this.Folders.atpro08, this.atFNwExt);
        public string logLF => Path.Combine(this.Folders.atproLOG, this.LinefeedLogName);
        public string logLens => Path.Combine(this.Folders.atproLOG, this.FNLogLen);
        public string logMinus => Path.Combine(this.Folders.atproLOG, this.FNLogMinus);

        public OptFilesAT(OptFldsAT fld, FileExtEnum atExt, string atFNwoExt) {
            this.Folders = fld;
            this.atExt = atExt;
            this.atFNwoExt = atFNwoExt;
        }
    }
}
