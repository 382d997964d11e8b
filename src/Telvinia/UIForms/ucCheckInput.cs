using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace Telvinia.UIForms
{
    /// <summary>
    /// Provides an input checkbox for setting OPTIONS.
    /// </summary>
    public class ucCheckInput : ucLabeled<ucCB>
    {
        public ucCheckInput() : this("NONE", true, CheckState.Unchecked) { }
        public ucCheckInput(
            string txt,
            bool rgt = true,
            CheckState cs = CheckState.Unchecked,
            bool notalign = false) :
            base(new ucCB(notalign, cs),notalign ? Style.Sizes.chklabeledAsGroup : Style.Sizes.chklabeledAsInput, txt, rgt, true)
        {
            this.ValCtl.CheckedChanged += (o, e) => onChg();
        }
        public ucCheckInput(string txt, Size sz, bool rgt = true, CheckState cs = CheckState.Unchecked,bool notalign=false)
            :
            base(new ucCB(notalign, cs), sz, txt, rgt, true) {
            this.ValCtl.CheckedChanged += (o, e) => onChg();
        }

        /// <summary>Specifies whether the check box is tri-state.</summary>
        [Browsable(false)]
        public bool ThreeState { get=> this.ValCtl.ThreeState; set => this.ValCtl.ThreeState = value; }
        /// <summary>Provides access the current check state</summary>
        [Browsable(false)]
        public CheckState CheckState { get => this.ValCtl.CheckState; set => this.ValCtl.CheckState = value; }
        /// <summary>Specifies the event that is raised when you select or clear a check box or option button.</summary>
        public event Action evChg;
        protected void onChg() => this.evChg?.Invoke();
        /// <summary>Provides access to the check state of the check box.</summary>
        [Browsable(false)]
        public bool Checked { get => this.ValCtl.Checked; set => this.ValCtl.Checked = value; }
        /// <summary>Same as Checked</summary>
        [Browsable(false)]
        public bool Val { get => this.ValCtl.Checked; set => this.ValCtl.Checked = value; }
    }

}
