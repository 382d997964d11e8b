using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Telvinia.UIForms
{
    /// <summary>
    /// A labeled text box with a check box beside it (as: search text, case-sensitive). evChg: either changed.
    /// </summary>
    public class ucTextChkInput : ucWrapPanel
    {
        private readonly ucTextInput txt;
        private readonly ucCB chk;

        public ucTextChkInput(string lbl) : base(true)
        {
            txt = new ucTextInput(lbl);
            chk = new ucCB(false, CheckState.Unchecked);
            txt.evValChg += () => evChg?.Invoke();
            chk.CheckedChanged += (o, e) => evChg?.Invoke();
            lo.Wrap(txt, chk);
        }

        public event Action evChg;

        [Browsable(false)]
        public string ValueT { get => txt.Val; set => txt.Val = value; }
        [Browsable(false)]
        public bool ValueB { get => chk.Checked; set => chk.Checked = value; }
    }
}
