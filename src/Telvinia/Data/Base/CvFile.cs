/*
 * Converts one file between two formats by way of a CommonDoc: Vice reads it with the CvCsToComAP
 * converter and writes it with CvCsToComTE, and Vers goes the other way. In both, the input stream
 * is disposed once read, before the output file is opened and written as UTF-8.
 */
using System.IO;
using Telvinia.Component;

namespace Telvinia.Data.Base
{
    public sealed class CvFile : CvFileIF
    {
        public CvCsToComIF CvCsToComTE { get; private set; }
        public CvCsToComIF CvCsToComAP { get; private set; }
        /// <summary>
        /// Only the AP converter comes from the caller; the TE side is always the shared
        /// CvCsToComCsvTE.I instance.
        /// </summary>
        public CvFile(CvCsToComIF toap)
        {
            this.CvCsToComAP = toap;
            this.CvCsToComTE = CvCsToComCsvTE.I;
        }

        public void Vice(System.IO.FileInfo fi, System.IO.FileInfo fo, PrgSinkIF ps)
        {
            CommonDoc vice;
            using (StreamSourceFile src = new StreamSourceFile(fi.FullName, CvCsToComAP.agg))
                vice = this.CvCsToComAP.Vice(src, ps);
            using (StreamSourceIF vers = this.CvCsToComTE.Vers(vice, ps))
            using (CharSinkFileUTF8 s = new CharSinkFileUTF8(fo, this.CvCsToComTE.agg))
            {
                // FileMapperSingle pairs the input file name with the output file name.
                s.Write(vers.CreCharSource(), new FileMapperSingle(fi.Name, fo.Name), ps);
            }
        }

        public void Vers(System.IO.FileInfo fi, System.IO.FileInfo fo, PrgSinkIF ps)
        {
            CommonDoc vice;
            using (StreamSourceFile src = new StreamSourceFile(fi.FullName, CvCsToComTE.agg))
                vice = this.CvCsToComTE.Vice(src, ps);
            using (StreamSourceIF vers = this.CvCsToComAP.Vers(vice, ps))
            {
                using (CharSinkFileUTF8 s = new CharSinkFileUTF8(fo, this.CvCsToComAP.agg))
                {
                    s.Write(vers.CreCharSource(), new FileMapperSingle(fi.Name, fo.Name), ps);
                }
            }
        }
    }
}
