/*
 * A document of StrRow rows; the base receives the source string converted to a list plus the
 * format, and Rows is set afterwards.
 */
namespace Telvinia.Data.Base
{
     public class StrDoc : DocAbs<StrRow>
    {
        public StrDoc(string src, FmtEnum fmt, System.Collections.Generic.List<StrRow> rows) : base(Telvinia.Component.ExIenumerable.exToList(src), fmt)
        {
               Rows = rows;
        }

    }
}
