/*
 * The column width is derived from the shared flag image array. Each cell paints its background
 * and border through the base text cell and then draws its own tiles over them.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Telvinia.UIForms.TE
{
    /// <summary>
    /// Column of the custom flags of a row (a bit set, bit i = flag i): each flag set is painted as its
    /// 12x12 tile, side by side.
    /// </summary>
    public class CustomflagsDataGridViewColumn : DataGridViewColumn
    {
        static readonly int Tile = 12;

        public CustomflagsDataGridViewColumn() : base(new CustomflagsDataGridViewCell())
        {
            // 6 flags give 6 * 12 + 4 = 76 pixels, which leaves a 2-pixel inset on each side.
            Width = CustomFlagPaintDelegate.images.GetLength(0) * Tile + 4;
        }

        public class CustomflagsDataGridViewCell : DataGridViewTextBoxCell
        {
            protected override void Paint(Graphics g, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
                DataGridViewElementStates cellState, object value, object formattedValue, string errorText,
                DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
            {
                // Content foreground is masked out and no formatted value is passed, so the number
                // itself never shows.
                base.Paint(g, clipBounds, cellBounds, rowIndex, cellState, value, null, errorText, cellStyle,
                    advancedBorderStyle, paintParts & ~DataGridViewPaintParts.ContentForeground);
                long flags;
                // A null or non-numeric value leaves only the background.
                if (value == null || !long.TryParse(value.ToString(), out flags))
                    return;
                for (int i = 0; i < CustomFlagPaintDelegate.images.GetLength(0); i++)
                {
                    // Only bits below the image count are read. Tiles start 2 pixels in and are
                    // centred vertically: a 22-pixel cell puts them 5 pixels down.
                    var img = (flags & (1L << i)) == 0 ? null : CustomFlagPaintDelegate.getImage12(i, StateEnum.Selected);
                    if (img != null)
                        g.DrawImage(img, cellBounds.X + 2 + i * Tile, cellBounds.Y + (cellBounds.Height - Tile) / 2, Tile, Tile);
                }
            }
        }
    }
}
