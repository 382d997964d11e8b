/*
 * Two CSV state enums: CSVStateRaw, and CSVStateAdv, which starts at none.
 */
using Telvinia.Component;


namespace Telvinia.Data.Base
{
  public enum CSVStateRaw
  { docstart, nl2, sep, cont, quote}
  public enum CSVStateAdv
  { none, docstart, nl2, sep, quoteopn, quotecls, contquotys, contquotno}
}//ns
