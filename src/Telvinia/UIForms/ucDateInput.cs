/*
 * Wraps a ucDTP in a labeled control. It raises evTxtChg when the picker's value changes, except
 * when the change comes from setting Val in code. It also remembers the last value assigned
 * through Val.
 */
using Telvinia;
using System;
using System.ComponentModel;

namespace Telvinia.UIForms
{
    public class ucDateInput : ucLabeled<System.Windows.Forms.DateTimePicker>
    {
        public ucDateInput(string l) : base(new ucDTP(), l, false, true) { ValCtl.ValueChanged += hValChg; }
        public ucDateInput() : this(string.Empty) { }
        private void hValChg(object o, EventArgs e) { onValChg(); }
        public event Action evTxtChg;
        DateTime belnerenVal = DateTime.MaxValue;
        bool suspend = false;
        protected void onValChg() { if (!suspend) { evTxtChg?.Invoke(); } }
        public event Action evEditedChg;
        protected void onEditChg() { evEditedChg?.Invoke(); }
        /// <summary>
        /// True while the picker still holds the last value assigned through Val. belnerenVal
        /// starts as DateTime.MaxValue before any assignment.
        /// </summary>
        bool valEdited { get { return belnerenVal == Val; } }
        /// <summary>
        /// Hidden from the designer's property grid. The setter raises suspend around the
        /// assignment, so the picker's ValueChanged does not reach evTxtChg, and it stores the
        /// value in belnerenVal.
        /// </summary>
        [Browsable(false)]
        public DateTime Val { get { return ValCtl.Value; } set { suspend = true; belnerenVal = ValCtl.Value = value; suspend = false; } }
    }
}
