namespace Telvinia.Data.Base
{
    /// <summary>
    /// Declares the kinds of XML node: text, tag, comment and doctype.
    /// </summary>
    public enum XMLTypEnum
    {
        Txt,
        Tag,
        Com,
        DT,
    }
}
