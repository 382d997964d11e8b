/*
 * Lets the user pick a first source, an optional second source and a target culture from one
 * collection, and keeps the three choices distinct. The constructor fills three combo boxes from
 * separate copies of one master list and routes all their changes to one handler. That handler
 * rebuilds the other two boxes and moves their selections away from any clash. A flag stops the
 * handler's own rebinding from re-entering it.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

using Telvinia.Data.Base;
using Telvinia.Resources;

namespace Telvinia.TE.DataSource
{
	public partial class frmTargetCultureSelection : Form
	{
		/// <summary>
		/// Effective cultures in the collection's order; each rebuild copies this list.
		/// </summary>
		private readonly List<Cul> culs;

		public frmTargetCultureSelection(CulEntryColl cultures)
		{
			this.InitializeComponent();
			ExLngTxts.LocalizeControl(this);

			culs = new List<Cul>();
			foreach (CultureEntry ce in cultures.getAllCuls())
			{
				this.culs.Add(ce.Eff);
			}

			// Each box gets its own list instance, because boxes bound to the same list share a
			// CurrencyManager and would move together.
			var culsForSource1 = new List<Cul>(this.culs);
			var culsForSource2 = new List<Cul>(this.culs);
			var culsForTarget = new List<Cul>(this.culs);

			this.cbxFirstSourceLanguage.DataSource = culsForSource1;
			this.cbxFirstSourceLanguage.DisplayMember = "DisplayName";
			this.cbxFirstSourceLanguage.SelectedValueChanged += new EventHandler(SelectedValueChanged);
            this.cbxSecondSourceLanguage.DataSource = culsForSource2;
            this.cbxSecondSourceLanguage.DisplayMember = "DisplayName";
            this.cbxSecondSourceLanguage.SelectedValueChanged += new EventHandler(SelectedValueChanged);
            cbxTargetLanguage.DataSource = culsForTarget;
			cbxTargetLanguage.DisplayMember = "DisplayName";
			cbxTargetLanguage.SelectedValueChanged += new EventHandler(this.SelectedValueChanged);

            this.chkSecondSource.Checked = true;
            // All three boxes start on index 0, so this call spreads them out: with [de, en, fr],
            // second becomes en and target becomes fr.
            this.SelectedValueChanged(this.cbxFirstSourceLanguage, EventArgs.Empty);
		}

		public Cul SelectedSourceCulture1
		{
			get
			{
				return this.cbxFirstSourceLanguage.SelectedValue as Cul;
			}
		}

        public Cul SelectedSourceCulture2
        {
            get
            {
                // When the box is unchecked this returns null, whatever the box shows.
                if (!chkSecondSource.Checked)
                    return null;

                return this.cbxSecondSourceLanguage.SelectedValue as Cul;

            }
        }

        public Cul SelectedTargetCulture
		{
			get
			{
				return this.cbxTargetLanguage.SelectedValue as Cul;
			}
		}

		public bool locked { get; private set; }

		private static int CompareCultures(Cul x, Cul y)
		{
			return x.DisplayName.CompareTo(y.DisplayName);
		}


        private void SelectedValueChanged(object sender, EventArgs e)
		{
			if (this.locked)
			{
				return;
			}

			// Rebinding and setting SelectedIndex below raise SelectedValueChanged on the other
			// boxes, and the flag makes those nested calls return at once.
			this.locked = true;

			if (sender == cbxFirstSourceLanguage)
			{

                this.UpdateLists(cbxFirstSourceLanguage, this.cbxSecondSourceLanguage, this.cbxTargetLanguage);
			}
			else if (sender == cbxSecondSourceLanguage)
			{
                this.UpdateLists(cbxSecondSourceLanguage, this.cbxFirstSourceLanguage, this.cbxTargetLanguage);
			}
			else if (sender == cbxTargetLanguage)
			{
				this.UpdateLists(cbxTargetLanguage, this.cbxFirstSourceLanguage, this.cbxSecondSourceLanguage);
			}

			this.locked = false;
		}

        
        /// <summary>
        /// The box in changed keeps its value. The box in comboBox is resolved first, then
        /// comboBox2 avoids both. The second-source box is adjusted even while it is disabled.
        /// </summary>
        private void UpdateLists(ComboBox changed, ComboBox comboBox, ComboBox comboBox2)
		{
			Cul selected	= changed.SelectedValue as Cul;

			List<Cul> cultures				= new List<Cul>(this.culs);
			// The old selection is read before DataSource is replaced, because rebinding resets
			// the selection.
			Cul       selected_culture1     = comboBox.SelectedValue as Cul;
			comboBox.DataSource				= cultures;

			// Cultures are matched by Name. On a clash the first culture with another name is
			// taken.
			if (selected_culture1.Name == selected.Name)
			{
				for (int index	= 0; index < cultures.Count; index++)
				{
					if (cultures[index].Name != selected_culture1.Name)
					{
						comboBox.SelectedIndex	= index;
						break;
					}
				}
			}
			else
			{
				// The new list copy holds the same objects, so the old item can be reselected.
				comboBox.SelectedItem		= selected_culture1;
			}

            cultures = new List<Cul>(this.culs);
            Cul selected_culture2 = comboBox2.SelectedValue as Cul;
            // This is re-read because the step above may have moved it.
            selected_culture1 = comboBox.SelectedValue as Cul;
            comboBox2.DataSource = cultures;
            if(selected_culture2.Name == selected.Name || selected_culture1.Name == selected_culture2.Name)
            {
                for (int index = 0; index < cultures.Count; index++)
                {
                    if (cultures[index].Name != selected.Name && cultures[index].Name != selected_culture1.Name)
                    {
                        comboBox2.SelectedIndex = index;
                        break;
                    }
                }
            }
            else
            {
                comboBox2.SelectedItem = selected_culture2;
            }
        }

		protected override bool ProcessDialogKey(Keys keyData)
		{
			// Masking strips the modifier keys, so Shift+Enter also closes the form.
			Keys key		= keyData & Keys.KeyCode;

			if (key == Keys.Return || key == Keys.Escape)
			{
				// Handling the key here means the base processing for AcceptButton and
				// CancelButton is never reached.
				this.DialogResult = key == Keys.Return ? DialogResult.OK : DialogResult.Cancel;
				this.Close();
				return true;
			}
			else
			{
				return base.ProcessDialogKey(keyData);
			}
		}

        private void chkSecondSource_CheckedChanged(object sender, EventArgs e)
        {
            cbxSecondSourceLanguage.Enabled = chkSecondSource.Checked;
        }
	}
}
