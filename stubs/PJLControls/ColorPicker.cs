// Stand-in for PJLControls.ColorPicker, a colour drop-down from an outside library that is not to be had here:
// a button showing the colour, which opens the standard ColorDialog when clicked.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PJLControls
{
    public class ColorPicker : Button
    {
        private Color color = Color.White;

        public ColorPicker()
        {
            FlatStyle = FlatStyle.Flat;
            BackColor = color;
        }

        public Color Color
        {
            get => color;
            set { color = value; BackColor = value; }
        }

        /// <summary>Columns of the original's colour palette; the ColorDialog has no such setting.</summary>
        public int Columns { get; set; }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            using (var d = new ColorDialog() { Color = Color })
                if (d.ShowDialog(FindForm()) == DialogResult.OK)
                    Color = d.Color;
        }
    }
}
