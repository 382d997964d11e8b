using System;
using System.Collections.Generic;

namespace Telvinia.UIForms
{
    /// <summary>
    /// Buttons to take over (Upd) or throw away (Rej) the edits of a panel.
    /// </summary>
    public class ucBtnsUpdRej : ucBtnGrp
    {
        public ucBtnsUpdRej() : base(new List<string>() { "Upd", "Rej" }, true)
        {
            this[0].clk = () => Upd?.Invoke();
            this[1].clk = () => Rej?.Invoke();
        }

        public event Action Upd;
        public event Action Rej;
    }
}
