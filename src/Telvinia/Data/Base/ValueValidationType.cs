namespace Telvinia.Data.Base
{
    /// <summary>
    /// Declares the results of validating a value, including the case where there is no data
    /// source.
    /// </summary>
    public enum ValueValidationType
    {
        Invalid,
        InvalidConstraint,
        Valid,
        NODATASOURCE,
    }
}
