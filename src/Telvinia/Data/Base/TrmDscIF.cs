namespace Telvinia.Data.Base
{
    /// <summary>the description object of a term (Trm.dscobj)</summary>
    public interface TrmDscIF : TrmOrDscIF
    {
    }
}
