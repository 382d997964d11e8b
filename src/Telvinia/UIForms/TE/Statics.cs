/*
 * Shows a DataGridView data error's exception message in a generic error box and stops the grid
 * from rethrowing it.
 */
using System.Windows.Forms;
using Telvinia.Component;

namespace Telvinia.UIForms.TE
{
    public class Statics
    {
        public static void HandleDataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            ExTEMessageBoxIF.ShowErrorGeneric(
                ExTEMessageBoxIF.ActiveUIFB, e.Exception.Message);
            e.ThrowException = false;
        }
    }
}
