namespace Telvinia.TE.Forms
{
    using System;

    /// <summary>
    /// Represents the method that will handle a keyboard event for key press.
    /// </summary>
    /// <param name="ch">
    /// The character that was input.
    /// </param>
    /// <returns>
    /// <c>true</c>, if the occurring key press should be trapped instead of incorporated; otherwise <c>false</c>.
    /// </returns>
    public delegate Boolean KeyEventHandler(Char ch);
}
