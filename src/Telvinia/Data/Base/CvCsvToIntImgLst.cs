/*
 * Turns a one-column CSV listing into a BlackWhiteList for a single project. CvCsToComIntImgLst
 * chains the raw CSV reader cvcsv into CvCsvToIntImgLst.I. That converter hands the first parsed
 * CSV to a new CvCsvToIntImgLstSingle, which splits each row into a five-digit number and a name.
 * Converting back to CSV throws NotSupportedException in both converter classes.
 */
using Telvinia;
using Telvinia.Component;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System;

namespace Telvinia.Data.Base
{
    public class CvCsvToIntImgLstSingle : CvDocAbs<CSVDoc, BlackWhiteList>
    {

        public const string nbksuffix = "_ww_wdws";

        public CvCsvToIntImgLstSingle() : base(new CvConf(FileExtEnum.csv, FmtEnum.streichliste_v1_jca))
        {
        }

        public override BlackWhiteList Vice(CSVDoc d, PrgSinkIF ps, DocHook<CSVDoc, BlackWhiteList> hook = null)
        {
            // The project name is the source file name without its extension and with every
            // "_ww_wdws" removed, e.g. "Alpha_ww_wdws.csv" gives "Alpha"; all entries share it, so
            // the result has one file group.
            var prjname = Path.GetFileNameWithoutExtension(d.Src.First).Replace(nbksuffix, "");
            var les = new List<BlackWhiteListEntry>();
            foreach(var x in d.Rows)
            {
                // A row with more than one cell is rejected by throwing.
                if(x.Clls.Count > 1)
                {
                    throw null;
                }
                var c0 = x.Clls[0];
                // The first five characters must parse as an int, which drops leading zeros:
                // "00042 logo.png" gives number "42" and name "logo.png". A cell shorter than five
                // characters makes Substring throw.
                var iint = int.Parse(c0.Substring(0, 5));
                var istr = c0.Substring(5).Trim();
                var le = new BlackWhiteListEntry(prjname, iint.ToString(), istr, string.Empty);
                les.Add(le);
            }
            return new BlackWhiteList(prjname, les);
        }

        public override CSVDoc Vers(BlackWhiteList d, PrgSinkIF ps)
        {
            throw new NotSupportedException();
        }
    }

    public class CvCsvToIntImgLst : CvDocAbs<CSVDocAgg, BlackWhiteList>
    {

        public const string nbksuffix = "_ww_wdws";

        public static readonly CvCsvToIntImgLst I = new CvCsvToIntImgLst();

        private CvCsvToIntImgLst() : base(new CvConf( FileExtEnum.csv, FmtEnum.streichliste_v1_jca))
        {

        }

        public override BlackWhiteList Vice(CSVDocAgg ds, PrgSinkIF ps, DocHook<CSVDocAgg, BlackWhiteList> hook = null)
        {
           // Only the first CSV document of the aggregate is converted.
           return new CvCsvToIntImgLstSingle().Vice(ds.First,ps,null);
        }

        public override CSVDocAgg Vers(BlackWhiteList d, PrgSinkIF ps)
        {
            throw new NotSupportedException();
        }
    }

    public class CvCsToComIntImgLst : CvCsToComAbs<CSVDocAgg, BlackWhiteList>
    {
        /// <summary>
        /// Semicolon-separated UTF-8 with CRLF line ends and double-quote quoting. It is declared
        /// before cvcsv because static field initializers run in text order, and cvcsv reads it.
        /// </summary>
        private static readonly CSVConf csv = new CSVConf(System.Text.Encoding.UTF8, ';', "\r\n", '\"');
        public static CvCSToCsvAdv cvcsv = new CvCSToCsvAdv(csv, AllowEnum.Multiple);

        public CvCsToComIntImgLst() : base(FileAggregatorSingleFile.I, FileExtEnum.csv, FmtEnum.nbk)
        {
        }

        public static readonly CvCsToComIntImgLst I = new CvCsToComIntImgLst();


        protected override CvIFDoc<StreamSourceIF, CSVDocAgg> cvRaw => cvcsv;

        protected override CvIFDoc<CSVDocAgg, BlackWhiteList> cvApp => CvCsvToIntImgLst.I;

        protected override CvIFDoc<BlackWhiteList, CommonDoc> cvCom => throw new NotSupportedException();
    }
}
