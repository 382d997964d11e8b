namespace Telvinia.TE.Forms
{
    /// <summary>
    /// Modes for the text caret.
    /// </summary>
    public enum TextCaretMode
    {
        /// <summary>
        /// Insert new character in the left position of caret.
        /// </summary>
        Insert = 0,

        /// <summary>
        /// Insert new character in the current position of caret.
        /// </summary>
        Overwrite = 1
    }
}
