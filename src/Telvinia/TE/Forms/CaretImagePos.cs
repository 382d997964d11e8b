namespace Telvinia.TE.Forms
{
    /// <summary>
    /// Defines the positions, an image can be aligned.
    /// </summary>
    public enum CaretImagePos
    {
        /// <summary>
        /// The image is to be aligned on the left.
        /// </summary>
        Left,
        /// <summary>
        /// The image should be aligned to the right.
        /// </summary>
        Right,
        /// <summary>
        /// No image support.
        /// </summary>
        None
    }
}
