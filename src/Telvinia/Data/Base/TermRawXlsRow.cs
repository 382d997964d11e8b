/*
 * Plain holder for one spreadsheet row of terms: an optional relation id, a source half and a
 * target half, each with an optional uid and the txt, abb and com strings, plus the tgtNoW flag.
 */
using System;

namespace Telvinia.Data.Base
{
    public class TermRawXlsRow
    {
        public Guid? rel_id;
        public TermRawXlsRowHalf src;
        public TermRawXlsRowHalf tgt;
        public Boolean tgtNoW;

    }
    public class TermRawXlsRowHalf
    {
        public Guid? uid;
        public string txt;
        public string abb;
        public string com;
    }
}
