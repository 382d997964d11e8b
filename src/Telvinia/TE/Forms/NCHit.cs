namespace Telvinia.TE.Forms
{
    /// <summary>
    /// Hit-test results of a point on the text area, with the values of WM_NCHITTEST.
    /// </summary>
    public enum NCHit
    {
        /// <summary>
        /// Outside the client area.
        /// </summary>
        Nowhere = 0,
        /// <summary>
        /// Inside the client area.
        /// </summary>
        Client = 1
    }
}
