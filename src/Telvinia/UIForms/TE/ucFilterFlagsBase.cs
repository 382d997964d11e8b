/*
 * An empty user control: its constructor only runs designer initialization, and it keeps no state
 * or logic.
 */
namespace Telvinia.UIForms.TE
{
    #region Using

    using Telvinia.TE.Forms;
    using System.Windows.Forms;
    using Telvinia.Data.Base;
    using Telvinia.TE.Ops;

    #endregion Using

    public partial class ucFilterFlagsBase :
        UserControl
    {
        public ucFilterFlagsBase()
        {
            this.InitializeComponent();
        }
    }
}
