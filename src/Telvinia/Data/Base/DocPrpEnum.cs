/*
 * Names the properties a document can carry, such as a header flag, format, file list, sheet names
 * and ignored column indices. The values follow declaration order and start at 0.
 */
namespace Telvinia.Data.Base
{
    public enum DocPrpEnum
    {
        src,
        i,
        head,
        aop,
        srcul,
        comver,
        ver,
        xprp,
        xws,
        hasHead,
        format,
        files,
        sheetnames,
        rawOriDoc,
        ignColInds,
    }
}
