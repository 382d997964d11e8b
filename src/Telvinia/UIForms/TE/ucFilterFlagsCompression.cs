/*
 * An empty user control: its constructor only runs designer initialization, and it keeps no state
 * or logic.
 */
namespace Telvinia.UIForms.TE
{
    #region Using

    using Telvinia.Data.Base;
    using Telvinia.TE.Ops;
    using System.Windows.Forms;

    #endregion Using

    public partial class ucFilterFlagsCompression :
        UserControl
    {
        public ucFilterFlagsCompression()
        {
            this.InitializeComponent();
        }
    }
}
