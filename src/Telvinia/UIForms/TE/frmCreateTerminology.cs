/*
 * Dialog where the user picks a terminology database name from the TEMaster server list or types a
 * new one; TermiName holds the result, and OK is enabled only while it is non-empty.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Telvinia.Data.Base;
using Telvinia.UIForms;
using Telvinia.Component;
using Telvinia.Resources;

namespace Telvinia.UIForms.TE
{
    public partial class frmCreateTerminology : Form
    {
        public SessionIF Session { get; }

        public TEMasterDBIF TEM => Session.TEMaster;

        public frmCreateTerminology(SessionIF session, string db = null)
        {
            Session = session;
            InitializeComponent();
            ExLngTxts.LocalizeControl(this);
            this.Text = ExLngTxts.ExlngDefTxt("frmCreateTerminology.Create");
            brabevioTerm.DropDownStyle = ComboBoxStyle.DropDown;
            brabevioTerm.Text = db;
            // Subscribing after Text is set, so OK is enabled here from the prefilled name.
            brabevioTerm.TextChanged += brabevioTerm_TextChanged;
            btnOK.Enabled = hasTermiName;
        }

        public string TermiName => brabevioTerm.Text;

        public bool hasTermiName => TermiName.exIsNotNullOrEmpty();

        private void brabevioTerm_DropDown(object sender, EventArgs e)
        {
            brabevioTerm.Items.Clear();
            try
            {
                var dbconn = Session.Prj?.GetConnectedTerminologies() ?? new TermiColl();
                // Keeps only the part before the first '@' of each connected short name, so a
                // connected "Glossary@host" hides "Glossary" from the list; without a project
                // nothing is hidden.
                var termsconn = dbconn.All.Select(p => p.NameShrt.Split('@').First()).ToArray();
                var termsOther = Session.TEMaster.GetDatabaseList(EnumTelviniaDBType.Terminology).Where(p => !termsconn.Any(p2 => p2.Equals(p))).ToArray();
                brabevioTerm.Items.AddRange(termsOther);
            }
            catch (Exception ex)
            {
                // Any failure is logged and leaves the list empty, since it was cleared first.
                ErrorManager.Write("Terminology: Could not retrieve database list", ex);
            }
        }

        private void brabevioTerm_TextChanged(object sender, EventArgs e)
        {
            btnOK.Enabled = hasTermiName;
        }

        private void brabevioTerm_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnOK.Enabled = hasTermiName;
        }
    }
}
