using System.Windows.Forms;

namespace Telvinia.TE.Forms
{
    /// <summary>
    /// Used to assign key combinations to methods of a component.
    /// </summary>
    public interface IKeyAction
    {
        /// <summary>
        /// Gets or sets the keys associated with the action.
        /// </summary>
        Keys[] Keys { get; set; }

        /// <summary>
        /// Invoked on user perform.
        /// </summary>
        /// <returns></returns>
        bool Run(TETextBox textbox);
    }
}
