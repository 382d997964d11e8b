namespace Telvinia.Data.Base
{
    /// <summary>
    /// one translation of the reference culture read for the compression of a database: row id,
    /// header id (tid), text, content type and length reference; the compression sets the id of
    /// the header it is shown under (compressid, its own tid until then) and whether its numbers
    /// map ambiguously onto those of that header
    /// </summary>
    public class Trn
    {
        public Trn(int id, int tid, string txt, TEContentType ct, string lengthref)
        {
            this.id = id;
            this.tid = tid;
            this.txt = txt;
            this.ct = ct;
            this.lengthref = lengthref;
            compressid = tid;
        }

        public int id { get; }
        public int tid { get; }
        public string txt { get; }
        public TEContentType ct { get; }
        public string lengthref { get; }
        public int compressid { get; set; }
        public bool ambiguous { get; set; }
    }
}
