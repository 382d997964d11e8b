/*
 * Hosts a text area beside a vertical and a horizontal scroll bar and keeps the three in step.
 * Size changes reported by the text area, resizes of this control and caret moves all feed the
 * layout. AreaSizeChanged decides which bars are visible, ResizeArea and SetScrollBarBounds place
 * the children, and AdjustScrollBars sets the bar ranges. Each bar's ValueChanged handler turns
 * its value into a negative draw offset on the text area. ScrollToCaret changes bar values so that
 * this same path brings the caret into view.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

using static System.Windows.Forms.SystemInformation;
using static System.Math;

using Telvinia.Drawing.Text;

namespace Telvinia.TE.Forms
{
    [ToolboxItem(false)]
    public class AreaControl : ContainerControl
    {
        /// <summary>
        /// Read only for its Font, which sets the scroll step sizes in AdjustScrollBars.
        /// </summary>
        private readonly TETextBox textbox = null;
        private readonly TextArea textarea = null;
        private readonly VScrollBar vscroll = new VScrollBar();
        private readonly HScrollBar hscroll = new HScrollBar();

        /// <summary>
        /// Screen point for a client point, shifted back by the current scroll offsets on both
        /// axes.
        /// </summary>
        public Point PointToScreen2(Point qPoint)
        {
            Point p = this.PointToScreen(qPoint);
            p.X -= this.hscroll.Value;
            p.Y -= this.vscroll.Value;
            return p;
        }
       

        public int ScrollOffsetVert { get { return this.vscroll.Value; } }
        public int ScrollOffsetHor { get { return this.hscroll.Value; } }

        /// <summary>
        /// The event wiring here is what drives the layout and scrolling; EnableScrolling adds and
        /// removes the same handlers.
        /// </summary>
        public AreaControl(TETextBox textbox)
        {
            this.SetStyle(ControlStyles.ContainerControl, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.BackColor = DefaultBackColor;
            this.textbox = textbox;
            this.textarea = new TextArea(textbox);
            vscroll.ValueChanged += new EventHandler(VValueChanged);
            hscroll.ValueChanged += new EventHandler(HValueChanged);
            this.Controls.Add(vscroll);
            this.Controls.Add(hscroll);
            this.textarea.AreaSizeChanged += new Action(AreaSizeChanged);
            this.textarea.Caret.PositionChanged += new Action(ScrollToCaret);
            this.Controls.Add(this.textarea);
        }

        public Telvinia.Data.RalroRix.DocumentIF Document
        {
            get { return this.textarea.Doc; }
            set { this.textarea.Doc = value; }
        }

        internal TextArea TextArea { get { return this.textarea; } }

        /// <summary>
        /// In right-to-left mode the vertical bar stays at x 0 and the text area and horizontal bar
        /// begin to its right. Otherwise the text area sits at x 0 and the vertical bar at the
        /// right edge. When both bars show, each is shortened so they do not overlap in the corner.
        /// </summary>
        private void SetScrollBarBounds()
        {
            int vSbXLocation = 0;
            int areaLeftToRight = 0;
            Rectangle r = new Rectangle(textarea.Left, textarea.Top, textarea.Bounds.Width, textarea.Bounds.Height);

            if (this.RightToLeft == RightToLeft.Yes)
            {
                if (this.vscroll.Visible)
                    r.X = VerticalScrollBarWidth;
                areaLeftToRight = VerticalScrollBarWidth;
            }
            else
            {
                r.X = 0;
                vSbXLocation = this.Bounds.Right - VerticalScrollBarWidth;
            }

            if (this.vscroll.Visible && this.hscroll.Visible)
            {
                this.vscroll.Bounds = new Rectangle(vSbXLocation, 0, VerticalScrollBarWidth, this.Height - HorizontalScrollBarHeight);
                this.hscroll.Bounds = new Rectangle(areaLeftToRight,
                                        this.Bounds.Bottom - HorizontalScrollBarHeight,
                                        this.Width - VerticalScrollBarWidth,
                                        HorizontalScrollBarHeight);
            }
            else if (this.vscroll.Visible)
            {
                this.vscroll.Bounds = new Rectangle(vSbXLocation, 0, VerticalScrollBarWidth, this.Height);
            }
            else if (this.hscroll.Visible)
            {
                this.hscroll.Bounds =
                    new Rectangle(0, this.Bounds.Bottom - HorizontalScrollBarHeight, this.Width, HorizontalScrollBarHeight);
            }


            // The text area's bounds are only assigned when they have changed.
            if (!this.textarea.Bounds.Equals(r))
                this.textarea.Bounds = r;
        }


        /// <summary>
        /// Shrinks the text area by the size of each visible bar and then lays out the bars around
        /// it.
        /// </summary>
        private void ResizeArea()
        {
            int areaWidth = Width;
            int areaHeight = Height;

            if (this.vscroll.Visible)
            {
                areaWidth -= VerticalScrollBarWidth;
            }
            else
            {
                if (this.textarea.Left != 0)
                    this.textarea.Left = 0;
            }

            if (this.hscroll.Visible)
            {
                areaHeight -= HorizontalScrollBarHeight;
            }

            this.textarea.Bounds = new Rectangle(textarea.Left, textarea.Top, areaWidth, areaHeight);
            SetScrollBarBounds();
        }

        /// <summary>
        /// Takes the content size. Bar sizes are added back so that Maximum covers the whole
        /// control. Because Value can reach at most Maximum minus LargeChange plus one, a content
        /// height of 500 with a visible 17 pixel horizontal bar and a 300 pixel control gives
        /// Maximum 517, LargeChange 300 and a largest value of 218.
        /// </summary>
        private void AdjustScrollBars(int width, int height)
        {

            int v_sizech = 0;
            int h_sizech = 0;

            this.vscroll.Minimum = 0;
            this.hscroll.Minimum = 0;

            if (this.hscroll.Visible)
                height += HorizontalScrollBarHeight;

            if (this.vscroll.Visible)
                width += VerticalScrollBarWidth;

            using (Graphics g = CreateGraphics())
            {
                // SmallChange comes from the font: one line height vertically and one average
                // character width horizontally.
                v_sizech = Abs(GDI.GetLogFontHeight(g, (int)this.textbox.Font.SizeInPoints));
                h_sizech = Abs(GDI.GetAverageCharWidth(g, this.textbox.Font));
            }

            width = Max(0, width);
            height = Max(0, height);

            if ((height - this.Height) >= 0)
            {
                this.vscroll.Maximum = Max(0, height);
                this.vscroll.SmallChange = v_sizech;
                this.vscroll.LargeChange = Height;
                // Calling the handler directly reapplies the current value to the draw position
                // after the range has changed.
                VValueChanged(this, EventArgs.Empty);
            }
            else
            {
                // When the content fits, the range collapses to zero so no offset remains.
                this.vscroll.Minimum = 0;
                this.vscroll.Maximum = 0;
                this.vscroll.Value = 0;
            }

            if ((width - this.Width) >= 0)
            {
                this.hscroll.Maximum = Max(0, width);
                this.hscroll.SmallChange = h_sizech;
                this.hscroll.LargeChange = Width;
                HValueChanged(this, EventArgs.Empty);
            }
            else
            {
                this.hscroll.Minimum = 0;
                this.hscroll.Maximum = 0;
                this.hscroll.Value = 0;
            }


        }

        /// <summary>
        /// The bar choices depend on each other, so this runs in three passes. A first guess at the
        /// vertical bar uses the current horizontal bar, the horizontal bar is then chosen from
        /// that guess, and the vertical bar is decided again from the final horizontal choice.
        /// </summary>
        private void AreaSizeChanged()
        {
            Size areaSize = textarea.GetAbsoluteSize();
            int areaHeight = areaSize.Height;
            int areaWidth = areaSize.Width;
            bool prevHScrollVisible = this.hscroll.Visible;
            bool prevVScrollVisible = this.vscroll.Visible;
            bool vScroll;

            if (this.hscroll.Visible)
                vScroll = areaHeight > Height - hscroll.Height;
            else
                vScroll = areaHeight > Height;


            bool hScroll;
            if (vScroll)
            {
                hScroll = (areaWidth > Width - this.vscroll.Width);

                int maxLineHeight = 0;
                for (int i = 0; i < textarea.Doc.LineCount; i++)
                    maxLineHeight = Max(textarea.GetLineSize(i).Height, maxLineHeight);

                // The horizontal bar is dropped when it would not leave room for the tallest line
                // plus padding. For example, a 40 pixel control with a 17 pixel bar, a 16 pixel
                // line and padding 8 gives 41, which is at least 40, so there is no bar.
                if (this.hscroll.Height + maxLineHeight + textarea.Padding >= Height)
                    hScroll = false;
            }
            else
            {
                hScroll = (areaWidth > Width);

                int maxLineHeight = 0;
                for (int i = 0; i < textarea.Doc.LineCount; i++)
                    maxLineHeight = Max(textarea.GetLineSize(i).Height, maxLineHeight);

                if (this.hscroll.Height + maxLineHeight + textarea.Padding >= Height)
                    hScroll = false;
            }

            if (hScroll)
                vScroll = areaHeight > Height - hscroll.Height;
            else
                vScroll = areaHeight > Height;

            this.hscroll.Visible = hScroll;
            this.vscroll.Visible = vScroll;

            // When a bar disappears, the draw offset on that axis is reset, so content cannot stay
            // scrolled with no bar to bring it back.
            if (prevHScrollVisible && !hScroll && prevVScrollVisible && !vScroll)
                textarea.DrawPosition = new Point(0, 0);
            else if (prevHScrollVisible && !hScroll)
                textarea.DrawPosition = new Point(0, textarea.DrawPosition.Y);
            else if (prevVScrollVisible && !vScroll)
                textarea.DrawPosition = new Point(textarea.DrawPosition.X, 0);

            // The layout must run first so that bar visibility and bounds are settled before the
            // ranges are computed.
            ResizeArea();
            AdjustScrollBars(areaWidth, areaHeight);

        }

        private void VValueChanged(object sender, EventArgs e)
        {
            this.OnScroll(null);
            // Scrolling down moves the content up, so the draw position is the negated value.
            textarea.DrawPosition = new Point(textarea.DrawPosition.X, -this.vscroll.Value);
        }

        private void HValueChanged(object sender, EventArgs e)
        {
            this.OnScroll(null);

            int val = -hscroll.Value;
            // In right-to-left mode, value zero shows the right end of the content. With a content
            // width of 800 and a control width of 300, value 0 gives x -500 and value 500 gives x
            // 0.
            if (this.textarea.IsRtl2)
            {
               int Area = Math.Max(this.textarea.GetAbsoluteSize().Width, this.Width);
               val = -val - (Area- Width);
            }     

            textarea.DrawPosition = new Point(val, textarea.DrawPosition.Y);
        }

        /// <summary>
        /// Works out how far to scroll so the caret sits inside the text area with a margin of
        /// Padding pixels. For example, with Right 400, padding 5, caret x 420 and caret width 2,
        /// the horizontal offset is 420 - 400 + 2 + 5 = 27.
        /// </summary>
        private void ScrollToCaret()
        {
            Point screenPos = this.TextArea.Caret.ScreenPosition;
            Size textSize = this.TextArea.GetAbsoluteSize();
            int charWidth = this.TextArea.Padding;
            int charHeight = this.TextArea.GetAbsLineSize(this.TextArea.Caret.Line).Height;
            int hOffset = 0;
            int vOffset = 0;

            if (screenPos.X > this.TextArea.Bounds.Right - charWidth)
            {
                hOffset = screenPos.X - this.TextArea.Bounds.Right + this.TextArea.Caret.Size.Width + charWidth;
            }
            else if (screenPos.X < this.TextArea.Bounds.Left + charWidth)
            {
                hOffset = screenPos.X - charWidth;
            }

            // The bottom check also reserves the height of the caret's line, so that the whole
            // line becomes visible.
            if (screenPos.Y > this.TextArea.Bounds.Bottom - charHeight - charWidth)
            {
                vOffset = screenPos.Y - this.TextArea.Bounds.Bottom + charHeight + charWidth;
            }
            else if (screenPos.Y < this.TextArea.Bounds.Top)
            {
                vOffset = screenPos.Y - charWidth;
            }

            // The horizontal bar runs the other way in right-to-left mode, so the offset's sign
            // flips.
            if (this.TextArea.IsRtl2) 
                hOffset = -hOffset;
            // New values are clamped to the range 0 to Maximum.
            if (hOffset < 0)
            {
                this.hscroll.Value = Max(this.hscroll.Value + hOffset, 0);
            }
            else if (hOffset > 0)
            {
                this.hscroll.Value = Min(this.hscroll.Value + hOffset, this.hscroll.Maximum);
            }
            if (vOffset < 0)
            {
                this.vscroll.Value = Max(this.vscroll.Value + vOffset, 0);
            }
            else if (vOffset > 0)
            {
                this.vscroll.Value = Min(this.vscroll.Value + vOffset, this.vscroll.Maximum);
            }
        }

        internal void EnableScrolling(bool value)
        {
            if (value)
            {
                vscroll.ValueChanged += new EventHandler(VValueChanged);
                hscroll.ValueChanged += new EventHandler(HValueChanged);
                this.Controls.Add(vscroll);
                this.Controls.Add(hscroll);
                textarea.AreaSizeChanged += new Action(AreaSizeChanged);
                textarea.Caret.PositionChanged += new Action(ScrollToCaret);
            }
            else
            {
                vscroll.ValueChanged -= new EventHandler(VValueChanged);
                hscroll.ValueChanged -= new EventHandler(HValueChanged);
                this.Controls.Add(vscroll);
                this.Controls.Add(hscroll);
                textarea.AreaSizeChanged -= new Action(AreaSizeChanged);
                textarea.Caret.PositionChanged -= new Action(ScrollToCaret);
            }
        }

        protected override void OnRightToLeftChanged(EventArgs e)
        {
            base.OnRightToLeftChanged(e);
            SetScrollBarBounds();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            // Layout is recomputed before base raises VisibleChanged, so handlers see the final
            // bounds.
            if (this.Visible)
                AreaSizeChanged();
            base.OnVisibleChanged(e);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            AreaSizeChanged();
        }
    }
}
