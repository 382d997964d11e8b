/*
 * Small stateless WinForms helpers written as extension methods. They cover arithmetic on control
 * sizes, margins and padding, placement of measured text, border rectangles, redraw suspension
 * through user32 and grouping of DialogResult values. A few helpers chain together:
 * RightString(string) measures and forwards to RightString(SizeF), CenterHeight moves a rectangle
 * with Shift, and exDrawBorder draws the rectangle from exGetBorder1. Suspend must be paired with
 * Resume, and SuspendDrawing with ResumeDrawing, or the window stays locked or unpainted.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Runtime.InteropServices;

namespace Telvinia.UIForms
{
    /// <summary>
    /// This class is utilised to minimise the hassle to access and manage extension methods in other modules.
    /// </summary>
    public static class EXTWfSd
    {
        [DllImport("user32.dll")]
        public static extern bool LockWindowUpdate(IntPtr hWndLock);

        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int wMsg, bool wParam, int lParam);

        /// <summary>
        /// The cast selects Control.Invoke(Delegate), which runs the action on the form's UI thread
        /// and blocks until it finishes.
        /// </summary>
        public static object Invoke(this Form f, Action a) => f.Invoke((Delegate)a);
        /// <summary>
        /// With horz true the controls sit in a row: their widths including margins are summed and
        /// the tallest height is taken; otherwise they are stacked. Two 50x20 controls with 3-pixel
        /// margins give 112x26 in a row. Max throws on an empty sequence.
        /// </summary>
        public static Size reqLinSize(this IEnumerable<Control> ctls, bool horz)
        {
            var width = horz ? ctls.Sum(p => p.exWdtMgn()) : ctls.Max(p => p.exWdtMgn());
            var height = horz ? ctls.Max(p => p.exHgtMgn()) : ctls.Sum(p => p.exHgtMgn());

            return new Size(width, height);
        }
        public static Point exAdd(this Point p1, Point p2) => new Point(p1.X + p2.X, p1.Y + p2.Y);
        /// <summary>
        /// Rounds each dimension up, so 10.2 x 7.0 becomes 11 x 7 and text measured in floating
        /// point is not truncated.
        /// </summary>
        public static Size toInt(this SizeF szf) => new Size((int)Math.Ceiling(szf.Width), (int)Math.Ceiling(szf.Height));
        public static Rectangle Shift(this Rectangle r, int x = 0, int y = 0) => new Rectangle(r.Left + x, r.Top + y, r.Width, r.Height);

        public static RectangleF RightString(this Graphics g, Size r, string s, Font f, int mgn =0)
        {
            var szStr = g.MeasureString(s, f);
            return RightString(g, r, szStr, mgn);
        }
        /// <summary>
        /// Right-aligns with mgn pixels of gap and centres vertically; a 100x30 area, a 40x12
        /// string and mgn 5 give the origin (55, 9).
        /// </summary>
        public static RectangleF RightString(this Graphics g, Size r, SizeF szStr, int mgn =0) =>
            new RectangleF(
                new PointF(r.Width - szStr.Width - mgn, (r.Height - szStr.Height)/2),
                szStr);

        /// <summary>
        /// Only the horizontal part of the alignment is honoured: Top and Bottom variants are still
        /// centred vertically, and every value that is neither left nor right is centred
        /// horizontally.
        /// </summary>
        public static RectangleF ExPosiStrHor(this Graphics g, Size r, SizeF szStr, ContentAlignment ca)
        {
            var bleft = ca == ContentAlignment.TopLeft ||ca == ContentAlignment.MiddleLeft||ca == ContentAlignment.BottomLeft;
            var bright = ca == ContentAlignment.TopRight ||ca == ContentAlignment.MiddleRight||ca == ContentAlignment.BottomRight;
            return bleft ?
                new RectangleF(
                    new PointF(0, (r.Height - szStr.Height) / 2),
                    szStr) :
                        (bright) ?
                new RectangleF(
                    new PointF(r.Width - szStr.Width, (r.Height - szStr.Height) / 2),
                    szStr) :
                new RectangleF(
                new PointF((r.Width - szStr.Width) / 2,(r.Height - szStr.Height) / 2), szStr);
        }

        public static RectangleF CenterString(this Graphics g, Size r, string s, Font f)
        {
            var szStr = g.MeasureString(s, f);
            return new RectangleF(
                new PointF((r.Width - szStr.Width) / 2, (r.Height - szStr.Height) / 2),
                szStr);
        }
        /// <summary>
        /// Moves r down by half the height difference, rounded toward zero, and keeps X, so a
        /// 16-high rectangle in a 25-high reference moves down 4. The result is centred only when r
        /// starts at refr's top, and a taller r moves up.
        /// </summary>
        public static Rectangle CenterHeight(this Rectangle r, Rectangle refr)
        {
            var dy = refr.Height - r.Height;
            return r.Shift(0, dy / 2);
        }

        /// <summary>
        /// Get the outer bounds of a control; that is, increase its size by the margin.
        /// </summary>
        public static Rectangle getBoundsWithMargin(this Control c) => new Rectangle(c.ExLocMgn(),c.exSizMgn());
        /// <summary>
        /// The Pad variants subtract padding to give the inner extent, the Mgn variants add margin
        /// to give the outer extent, and the edge helpers push each edge outward by its own margin.
        /// </summary>
        public static int exHgtPad(this Control c) => c.Height - c.Padding.Vertical;
        public static int exHgtMgn(this Control c) => c.Height + c.Margin.Vertical;
        public static int exWdtPad(this Control c) => c.Width- c.Padding.Horizontal;
        public static int exWdtMgn(this Control c) => c.Width + c.Margin.Horizontal;
        public static int exTopWMgn(this Control c) => c.Top - c.Margin.Top;
        public static int exBotWMgn(this Control c) => c.Bottom + c.Margin.Bottom;
        public static int exRgtWMgn(this Control c) => c.Right + c.Margin.Right;
        public static int exLftWMgn(this Control c) => c.Left - c.Margin.Left;

        public static void exDrawBorder(this Control c, Graphics g) => g.DrawRectangle(Style.Cols.border1, c.exGetBorder1());
        /// <summary>
        /// Only the control's size is used, and the rectangle is in client coordinates from (1,1).
        /// A 100x40 control gives (1,1,98,38), while exGetBorder2 gives (1,1,97,37).
        /// </summary>
        public static Rectangle exGetBorder1(this Control c)
        {
            var szc = c.Bounds;
            return new Rectangle(1, 1, szc.Width - 1 - 1, szc.Height - 1 - 1);
        }
        public static Rectangle exGetBorder2(this Control c)
        {
            var szc = c.Bounds;
            return new Rectangle(1, 1, szc.Width - 3, szc.Height - 3);
        }
        public static Point exToLoc(this Padding p) => new Point(p.Left, p.Top);
        /// <summary>
        /// Get the location of the control, relative to its margin.
        /// </summary>
        public static Point ExLocMgn(this Control c)
        {
            var l = new Point(c.Location.X, c.Location.Y);
            l.Offset(-c.Margin.Left, -c.Margin.Top);
            return l;
        }
        /// <summary>
        /// Get the size of the control including its margin.
        /// </summary>
        public static Size exSizMgn(this Control c) => c.Size + c.Margin.Size;

        public static void Suspend(this Control control) => LockWindowUpdate(control.Handle);
        public static void Resume(this Control control) => LockWindowUpdate(IntPtr.Zero);
        public static void SuspendDrawing(this Control parent) => SendMessage(parent.Handle, WM_SETREDRAW, false, 0);
        public static void ResumeDrawing(this Control parent)
        {
            SendMessage(parent.Handle, WM_SETREDRAW, true, 0);
            // Re-enabling redraw does not repaint by itself, so Refresh invalidates and repaints
            // the control and its children.
            parent.Refresh();
        }

        #region  DialogResult
        public static bool exIsPos(this DialogResult dr) => exIsOk(dr) || exIsYes(dr);
        /// <summary>
        /// Ignore, Retry and None count as neither positive nor negative.
        /// </summary>
        public static bool exIsNeg(this DialogResult dr) => exIsCancel(dr) || exIsAbort(dr) || exIsNo(dr);
        public static bool exIsCancel(this DialogResult dr) => dr == DialogResult.Cancel;
        public static bool exIsAbort(this DialogResult dr) => dr == DialogResult.Abort;
        public static bool exIsNo(this DialogResult dr) => dr == DialogResult.No;
        public static bool exIsOk(this DialogResult dr) => dr == DialogResult.OK;
        public static bool exIsYes(this DialogResult dr) => dr == DialogResult.Yes;

        #endregion

        private const int WM_SETREDRAW = 0x000B;
    }
}
