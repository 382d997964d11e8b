/*
 * Checks the sizes and positions that ucFillPanel and ucWrapPanel give their controls, margins
 * included.
 */
using System.Drawing;
using System.Windows.Forms;
using Telvinia.UIForms;
using Xunit;

namespace TelviniaTE.Tests
{
    // The layout of the uc* panels that every dialog of Telvinia.UIForms (and .TE) is built from.
    public class UIFormsTests
    {
        [Fact]
        public void FillPanelGivesTheFillerWhatTheOthersLeaveAlsoAfterResize()
        {
            var top = new Label() { Size = new Size(100, 20), Margin = new Padding(3) };
            var grid = new Panel() { Size = new Size(50, 50), Margin = new Padding(3) };
            var pnl = new ucFillPanel(grid, false, top, grid);
            // Width 100+3+3 = 106. Height is (20+6) for the label plus (50+6) for the panel.
            Assert.Equal(new Size(106, 26 + 56), pnl.Size);
            // The filler is stretched to 106-6 = 100 wide and placed below the label at 26+3 = 29.
            Assert.Equal(new Rectangle(3, 29, 100, 50), grid.Bounds);

            pnl.Size = new Size(300, 400);
            // After resizing, 300-6 = 294 wide and 400-26-6 = 368 high.
            Assert.Equal(new Rectangle(3, 29, 294, 400 - 26 - 6), grid.Bounds);
            Assert.Equal(new Point(3, 3), top.Location);
        }

        [Fact]
        public void WrapPanelLinesControlsUpAndTakesTheirSize()
        {
            var a = new Button() { Size = new Size(75, 23), Margin = new Padding(3) };
            var b = new Button() { Size = new Size(40, 30), Margin = new Padding(2) };
            var pnl = new ucWrapPanel(true, a, b);
            Assert.Equal(new Point(3, 3), a.Location);
            // 75+3+3 = 81 for a, plus b's own margin of 2.
            Assert.Equal(new Point(81 + 2, 2), b.Location);
            // Height is the larger of 23+6 and 30+4.
            Assert.Equal(new Size(81 + 44, 34), pnl.Size);
        }
    }
}
