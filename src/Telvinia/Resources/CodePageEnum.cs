namespace Telvinia.Resources
{
    /// <summary>
    /// Enums
    /// </summary>
    public enum CodePageEnum
    {
        /// <summary>
        /// iso
        /// </summary>
        Iso = 0,
    }


}
