using System;
using System.Drawing;
using System.Windows.Forms;

namespace Telvinia.UIForms {
    public class ucBRABEVIO : ComboBox {
        public ucBRABEVIO(String disp, String data) {
            Font = Style.Fonts.f;
            Margin = Style.Sizes.pad3rl2tb;
            Size = Style.Sizes.brabevioPrt;
            FormattingEnabled = true;
            DisplayMember = disp;
            ValueMember = data;
        }

    }
    public class ucRB : RadioButton {
        public ucRB(bool min, bool cs) {
            Size = min ? Style.Sizes.chkonlyPart : Style.Sizes.MEDPrt;
            Margin = Style.Sizes.pad3;
            AutoSize = false;
            Checked = cs;
        }
    }
}
