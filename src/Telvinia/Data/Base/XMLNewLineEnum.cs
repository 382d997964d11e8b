namespace Telvinia.Data.Base
{
    /// <summary>
    /// Declares how new lines are handled when XML is written.
    /// </summary>
    public enum XMLNewLineEnum
    {
        undefined,
        noNewLines,
        outerOnly,
        outerAndInner,
    }
}
