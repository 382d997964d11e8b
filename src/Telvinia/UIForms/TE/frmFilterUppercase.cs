using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Telvinia.Data.Base;
using Telvinia.Resources;

namespace Telvinia.UIForms.TE
{
    /// <summary>
    /// Options of the upper-case filter: the text column and the least share of upper-case letters.
    /// </summary>
    public class frmFilterUppercase : WinDialogTE
    {
        private readonly ucBRABEVIOInputString cbColumn = new ucBRABEVIOInputString { Name = nameof(cbColumn), LTxt = nameof(cbColumn) };
        private readonly ucSpinnerIntPrc nmRatio = new ucSpinnerIntPrc(nameof(nmRatio), false, true) { Name = nameof(nmRatio) };

        /// <param name="cols">columns of the grid; the text columns are offered</param>
        /// <param name="cur">the current column, chosen first if it is a text column</param>
        public frmFilterUppercase(DataGridViewColumnCollection cols, DataGridViewColumn cur)
        {
            List<string> names = cols.Cast<DataGridViewColumn>().Select(p => p.Name).Where(p => CulFac.FromColName(p) != null).ToList();
            cbColumn.ItemsRaw = names;
            cbColumn.SelectedIndex = Math.Max(0, names.IndexOf(cur?.Name));
            nmRatio.ValCtl.Value = 100;
            Controls.Add(new ucWrapPanel(false, cbColumn, nmRatio, new ucBtnsOKCancel()));
            Name = nameof(frmFilterUppercase);
            this.LocalizeControl();
        }

        /// <summary>name of the chosen text column</summary>
        public string FilterColumn => cbColumn.SelectedItem;

        /// <summary>least share (0..1) of upper-case letters</summary>
        public double Ratio => nmRatio.ValInt / 100.0;
    }
}
