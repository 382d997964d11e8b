/*
 * Builds a base button group labelled "+" and "-" and forwards clicks on its buttons at index 0
 * and 1 to Add and Rem. A click with no handler attached does nothing.
 */
using System;
using System.Collections.Generic;

namespace Telvinia.UIForms
{
    /// <summary>
    /// Add and remove buttons for a list.
    /// </summary>
    public class ucBtnsAddRem : ucBtnGrp
    {
        public ucBtnsAddRem() : base(new List<string>() { "+", "-" }, true)
        {
            BtnAdd.clk = () => Add?.Invoke();
            BtnRem.clk = () => Rem?.Invoke();
        }

        public event Action Add;
        public event Action Rem;

        public ucBtn BtnAdd => this[0];
        public ucBtn BtnRem => this[1];
    }
}
