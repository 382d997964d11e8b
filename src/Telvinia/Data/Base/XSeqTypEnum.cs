namespace Telvinia.Data.Base
{
    public enum XSeqTypEnum
    {
        NONE,
        Tag_Open,
        Tag_Name,
        Tag_Clos,
        ComOrDOCTYPE_Open,
        Com_Open,
        DOCTYPE_Open,
        Com_Clos,
        DT_Cont,
        Com_Cont,
        PropEqul,
        Propname,
        PropCont,
        wsInTagBef, //Whitespace inside of a Tag directly after '<'
        wsInTagAft, //Whitespace inside of a Tag directly before '>'
        wsAftEqu,   //Whitespace directly after '='
        wsAftTag2,  //Whitespace before '>', but directly after 'Tag_Name'.
        txt,
    }
}
