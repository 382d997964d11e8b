/*
 * Platform invoke declarations for the User32 caret functions that TextCaret uses to create, move,
 * show, hide and destroy the thread's single caret, and to read or set its blink time.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Telvinia.TE.Forms
{
    internal sealed class User32Wrappers
    {
        [DllImport("User32.dll")]
        public static extern bool CreateCaret(System.IntPtr hWnd, int hBitmap, int nWidth, int nHeight);

        [DllImport("User32.dll")]
        public static extern bool SetCaretPos(int x, int y);

        /// <summary>
        /// The Point struct is filled in place; its two int fields match the layout of the Win32
        /// POINT.
        /// </summary>
        [DllImport("User32.dll")]
        public static extern bool GetCaretPos(ref Point p);

        [DllImport("User32.dll")]
        public static extern bool DestroyCaret();

        [DllImport("User32.dll")]
        public static extern bool ShowCaret(IntPtr hWnd);

        [DllImport("User32.dll")]
        public static extern bool HideCaret(IntPtr hWnd);

        [DllImport("User32.dll")]
        public static extern bool SetCaretBlinkTime(UInt32 msecs);

        [DllImport("User32.dll")]
        public static extern UInt32 GetCaretBlinkTime();
    }
}
