/*
 * Bundles the settings for one CSV dialect into an immutable object: text encoding, field
 * separator, line break, an alternative line break and a quote character. A few ready-made
 * instances are kept as static fields.
 */
using System.Text;

namespace Telvinia.Data.Base
{
    public class CSVConf
    {
#pragma warning disable 1591
        public static System.Text.Encoding cp850 = Encoding.GetEncoding(850);
        public static System.Text.Encoding e1250WestEu = Encoding.GetEncoding(1250);
#pragma warning restore 1591
        public char Sep { get; }
        public string NL { get; }
        public string altNL { get; }
        public char Quote { get; }
        public Encoding Enc { get; }

        /// <summary>
        /// The four-argument constructor runs first, then altNL is set. Instances built with the
        /// four-argument constructor keep altNL as null.
        /// </summary>
        public CSVConf(Encoding e, char sep, string nl, string altNL, char quote) : this(e, sep, nl, quote)
        {
            this.altNL = altNL;
        }
        public CSVConf(Encoding e, char sep, string nl, char quote)
        {
            Enc = e;
            Sep = sep;
            NL = nl;
            Quote = quote;
        }

        #region schon mal fixieren
        public static readonly CSVConf norm1250 = new CSVConf(e1250WestEu, ';', "\r\n","\n", '"');

        public static readonly CSVConf norm850 = new CSVConf(cp850, ';', "\r\n", "\n", '"');

        public static readonly CSVConf test = new CSVConf(Encoding.UTF8, ',', "\r\n", "\n",'\'');
        public static readonly CSVConf eplanneu001 = new CSVConf(Encoding.UTF8, '\t', "\r\n", "\n", '\0');
        /// <summary>
        /// SPL, wcf and norm are the same instance as norm1250, not separate copies, so they all
        /// share its settings.
        /// </summary>
        public static readonly CSVConf SPL = norm1250;
        public static readonly CSVConf wcf = norm1250;
        public static readonly CSVConf norm = norm1250;
        #endregion

    }
}
