/*
 * Layout constants used by the uc* controls, plus two controls that apply them in their
 * constructors: a ComboBox set up for binding by display and value member, and a RadioButton with
 * a fixed size.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Telvinia.UIForms {
    /// <summary>
    /// Sizes, margins, font and colours shared by the uc* controls. Prt: the size of the control itself;
    /// Tot: the size it takes with its margin.
    /// </summary>
    public static class Style {
        public static class Sizes {
            public static readonly Padding pad0 = new Padding(0);
            public static readonly Padding pad1 = new Padding(1);
            public static readonly Padding pad3 = new Padding(3);
            public static readonly Padding pad3rl2tb = new Padding(3, 2, 3, 2);
            public static readonly Padding mgnBtn = pad3;
            public static readonly Padding mgnlb = pad3;

            public static readonly Size chkonlyPart = new Size(20, 20);
            public static readonly Size narrPrt = new Size(45, 20);
            public static readonly Size MEDPrt = new Size(150, 20);
            /// <summary>
            /// Padding.Size adds both sides, so pad3 contributes 6 in each direction: 150x20
            /// becomes 156x26.
            /// </summary>
            public static readonly Size MEDTot = MEDPrt + pad3.Size;
            public static readonly Size widePrt = new Size(300, 20);
            /// <summary>
            /// Twice MEDTot's width at its height: 312x26.
            /// </summary>
            public static readonly Size DBLTot = new Size(2 * MEDTot.Width, MEDTot.Height);
            public static readonly Size labeledInput = new Size(200, 24);
            /// <summary>
            /// Keeps MEDPrt's width of 150 but is 24 high, like labeledInput.
            /// </summary>
            public static readonly Size chklabeledAsGroup = new Size(MEDPrt.Width, 24);
            public static readonly Size chklabeledAsInput = DBLTot;
            public static readonly Size brabevioPrt = MEDPrt;
            public static readonly Size btnPrt = new Size(75, 23);
            /// <summary>
            /// 75x23 plus pad3's 6x6 gives 81x29.
            /// </summary>
            public static readonly Size btnTot = btnPrt + mgnBtn.Size;
            public static readonly Size btnsmPrt = new Size(23, 23);
            public static readonly Size lbPrt = new Size(MEDPrt.Width, 150);
            public static readonly Size T1wideOLD = MEDPrt;
            public static readonly Size T1slim = btnPrt;
        }
        public static class Fonts {
            public static readonly Font f = new Font("Microsoft Sans Serif", 9F);
        }
        public static class Cols {
            public static readonly Color ErrorBGCol = Color.PaleVioletRed;
            public static readonly Color bgGrpChk = SystemColors.ControlLight;
            public static readonly Pen border1 = Pens.DarkGray;
        }
    }

    public class ucBRABEVIO : ComboBox {
        /// <summary>
        /// disp and data go straight to DisplayMember and ValueMember, so they must name members of
        /// the items later bound to the list.
        /// </summary>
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
            // min picks the 20x20 check-only size, otherwise the 150x20 medium size; AutoSize is
            // off so this size is kept rather than fitted to the text.
            Size = min ? Style.Sizes.chkonlyPart : Style.Sizes.MEDPrt;
            Margin = Style.Sizes.pad3;
            AutoSize = false;
            Checked = cs;
        }
    }
}
