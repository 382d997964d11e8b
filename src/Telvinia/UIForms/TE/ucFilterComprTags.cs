/*
 * Shows compression states as a checked list in which item i stands for flag bit 1 << i. Val
 * merges the checked items into one ComprStateEnum value, and setting Val checks each item that
 * valToChecked accepts. The static DEF carries the last value across instances: a new control
 * starts from DEF, and when its form closes, DEF takes the control's current Val.
 */
namespace Telvinia.UIForms.TE
{
    using System.Collections.Generic;
    using System.Windows.Forms;

    using Telvinia.Data.Base;

    public partial class ucFilterComprTags :
        UserControl
    {
        private static ComprStateEnum DEF = ComprStateEnum.NONE;

        public ucFilterComprTags()
        {
            this.InitializeComponent();

            this.Val = DEF;

            // FindForm gives null until the control sits under a form, so the closing hook is
            // attached when the parent changes.
            this.ParentChanged += (o1, e1) =>
            {
                Form form = this.FindForm();
                if (form != null)
                {
                    form.FormClosing += (o2, e2) =>
                    {
                        DEF =
                        this.Val;
                    };
                }
            };
        }

        public List<ComprStateEnum> Vals
        {
            get
            {
                List<ComprStateEnum> states = new List<ComprStateEnum>();

                foreach (int i in this.checkedListBox1.CheckedIndices)
                {
                    states.Add(indToVal(i));
                }

                return states;
            }
        }

        private ComprStateEnum indToVal(
            int i)
        {
            // Item index 0 maps to bit value 1, and index 2 maps to 4.
            return (ComprStateEnum)(1 << i);
        }

        private bool valToChecked(
            ComprStateEnum s,
            int i)
        {
            // Item i is checked when the single-bit value for i passes ExCovered against s.
            return ((ComprStateEnum)(1 << i)).ExCovered(s);
        }

        public ComprStateEnum Val
        {
            get
            {
                ComprStateEnum v = 0;

                foreach (int i in this.checkedListBox1.CheckedIndices)
                {
                    v |= this.indToVal(i);
                }

                return v;
            }

            set
            {
                for (int i=0; i<this.checkedListBox1.Items.Count; i++)
                {
                    this.checkedListBox1.SetItemChecked(i, this.valToChecked(value, i));
                }
            }
        }

        public bool FeedKey(Keys k)
        {
            return false;
        }
    }
}
