using System;
using System.ComponentModel;

namespace Telvinia.UIForms
{
    /// <summary>
    /// A labeled text box. evValChg: the text changed; evEditedChg: the user's edit state of the text changed.
    /// </summary>
    public class ucTextInput : ucLabeled<ucTB>
    {
        public ucTextInput(string lbl, bool rgt = false) : base(new ucTB(Style.Sizes.MEDPrt), lbl, rgt)
        {
            ValCtl.TextChanged += (o, e) => evValChg?.Invoke();
            ValCtl.ModifiedChanged += (o, e) => evEditedChg?.Invoke();
        }

        public event Action evValChg;
        public event Action evEditedChg;

        [Browsable(false)]
        public string Val { get => ValCtl.Text; set => ValCtl.Text = value; }
        public int SelectionStart { get => ValCtl.SelectionStart; set => ValCtl.SelectionStart = value; }
        public int SelectionLength { get => ValCtl.SelectionLength; set => ValCtl.SelectionLength = value; }
    }
}
