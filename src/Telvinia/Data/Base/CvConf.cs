/*
 * Describes one conversion step by a source format, a target format and whether the step parses.
 * The private constructors set all three read-only properties, and the static factories choose
 * which constructor to use.
 */
using Telvinia.Component;

namespace Telvinia.Data.Base
{
    public class CvConf
    {
        private readonly string[] steps = { 
            "reading raw",   // read the raw data from file
            " raw to fmt",         // convert raw data to format
            " fmt to com" // convert format to common format. 
        };

        public string srcfmt { get; private set; }
        public string tgtFmt { get; private set; }

        public bool isParse { get; private set; }

        private CvConf(bool parse, string srcfmt, string tgtFmt)

            {
                this.srcfmt = srcfmt;
                this.tgtFmt = tgtFmt;
                this.isParse = parse;
            }

        public const string raw = "raw", te = "te";

        public const string asdlfjasdl = null;

        /// <summary>
        /// Reading from a file: the source is the constant raw, the target is the file extension
        /// name, and the step does not parse.
        /// </summary>
        private CvConf(FileExtEnum file) : this(false, raw, file.ToString()){}

        /// <summary>
        /// A parsing step goes from the file extension name to the format name.
        /// </summary>
        public CvConf(FileExtEnum file, FmtEnum fmt) : this(true, file.ToString(), fmt.ToString()){}

        public static CvConf getFromCS(FileExtEnum file) { return new CvConf(file); }

        public static CvConf getToCommon(FmtEnum file) { return new CvConf(file); }
        /// <summary>
        /// Converts a format to the fixed target com without parsing.
        /// </summary>
        private CvConf(FmtEnum file) : this(false, file.ToString(), "com"){} // file to common
    }
}
