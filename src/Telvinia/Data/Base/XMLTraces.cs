namespace Telvinia.Data.Base
{
    /// <summary>what the XML detection has found and not yet closed</summary>
    public enum XMLTraces
    {
        none,
        anglebracefound,
        andfound,
        dblquotfound,
        singlequotfound,
    }
}
