namespace Telvinia.Data.Base
{
    /// <summary>
    /// Declares XML property keys, each with an explicit index from 0 to 4.
    /// </summary>
    public enum XMLPrpEnum
    {
        xmlws1      = 0,
        xmlws2      = 1,
        preserve    = 2,
        xmlcoms     = 3,
        xmlhextyp   = 4,
    }
}
