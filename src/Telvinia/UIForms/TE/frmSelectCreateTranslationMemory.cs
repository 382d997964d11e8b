/*
 * Dialog where the user picks a translation memory name from the TEMaster server list or types a
 * new one; hasResult is true only after OK with a non-empty name.
 */
using System;
using System.Windows.Forms;
using Telvinia.Data.Base;
using Telvinia.Component;
using Telvinia.Resources;

namespace Telvinia.UIForms.TE
{
    public partial class frmSelectCreateTranslationMemory : Form
    {
        private SessionIF s__ { get; }

        public frmSelectCreateTranslationMemory(SessionIF s, string db = null)
        {
            s__ = s;
            InitializeComponent();
            ExLngTxts.LocalizeControl(this);
            this.Text = ExLngTxts.ExlngDefTxt("frmSelectCreateTranslationMemory.Create");
            brabevioTM.DropDownStyle = ComboBoxStyle.DropDown;
            brabevioTM.Text = db;
            // Hooked after Text is set, so a prefilled name leaves OK disabled until the user
            // edits or picks one.
            brabevioTM.TextChanged += brabevioTranslationMemory_TextChanged;
            btnOK.Enabled = false;
        }

        public string TMName => brabevioTM.Text;

        public bool hasTMName => TMName.exIsNotNullOrEmpty();

        public bool hasResult => DialogResult == DialogResult.OK && hasTMName;

        private void brabevioTranslationMemory_DropDown(object sender, EventArgs e)
        {
            // The list is rebuilt from the server on every drop-down, with no filtering.
            brabevioTM.Items.Clear();
            try
            {
                var comnNames = s__.TEMaster.GetDatabaseList(EnumTelviniaDBType.TranslationMemory);
                brabevioTM.Items.AddRange(comnNames.ToArray());
            }
            catch (DataSourceException ex)
            {
                // Only DataSourceException is caught and logged; other exceptions leave the
                // handler.
                ErrorManager.Write("Translation Memory:Could not retrieve database list", ex);
            }
        }

        private void brabevioTranslationMemory_TextChanged(object sender, EventArgs e)
        {
            btnOK.Enabled = brabevioTM.Text.Length != 0;
        }

        private void brabevioTranslationMemory_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnOK.Enabled = brabevioTM.Text.exIsNotNullOrEmpty();
        }
    }
}
