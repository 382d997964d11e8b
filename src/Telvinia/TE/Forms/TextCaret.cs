/*
 * Drives the thread's single Win32 caret for an ITextControl, holding a line and column and a
 * caret one pixel wide whose height follows the current line. The caret exists only while the
 * control has focus: gaining focus creates it and losing focus destroys it. A change of line, mode
 * or line height destroys and recreates it. Every placement runs through ValidatePosition, which
 * gets pixel coordinates from the control, and then PositionChanged is raised.
 */
using System;
using System.Drawing;

namespace Telvinia.TE.Forms {
    public class TextCaret : IDisposable
    {
        private readonly ITextControl _control;
        private int _column;
        private int _line;
        /// <summary>
        /// Width stays at one pixel; the height is zero until it is read from the control's line
        /// size.
        /// </summary>
        private Size _size = new Size(1, 0);
        private TextCaretMode _caretmode;
        /// <summary>
        /// True only while a caret made by this instance exists; it guards SetCaretPos and pairs
        /// CreateCaret with DestroyCaret.
        /// </summary>
        private bool _created;
        private bool _visible = true;


        public TextCaret(ITextControl control)
        {
            _control = control;
            _control.GotFocus += _GotFocus;
            _control.LostFocus += _LostFocus;
        }

        #region Properties

        public Point Position
        {
            get { return new Point(Column, Line); }
            set
            {
                // A new line may have another height, so the old caret is destroyed and a new one
                // is made at that line's height and then placed.
                if (_line != value.Y)
                {
                    _line = value.Y;
                    if ( _created )
                    {
                        User32Wrappers.DestroyCaret();
                    }
                    _created = false;
                    this._size.Height = this._control.GetLineSize(Line).Height;
                    _column = value.X;
                    _CreateSelf();
                }
                else
                {
                    _column = value.X;
                    this._SetPosition();
                }
            }
        }

        public int Line
        {
            get { return this._line; }
            // Line and Column both go through Position so that a line change also resizes the
            // caret.
            set { Position = new Point(Column, value); }
        }

        public int Column
        {
            get { return this._column; }
            set { Position = new Point(value, Line); }
        }

        public TextCaretMode CaretMode
        {
            get { return this._caretmode; }
            set
            {
                this._caretmode = value;
                // The caret is rebuilt on every mode change; both modes create it with the same
                // Size.
                if ( _created )
                {
                    User32Wrappers.DestroyCaret();
                }
                _created = false;
                this._size.Height = this._control.GetLineSize(Line).Height;
                _CreateSelf();
            }
        }

        public Size Size
        {
            get { return _size; }
        }

        public Point ScreenPosition
        {
            get {
                Point p = Point.Empty;
                // GetCaretPos fills the Point by reference; when it fails, Point.Empty is
                // returned.
                if (User32Wrappers.GetCaretPos(ref p))
                {
                    return p;
                }
                else
                {
                    return Point.Empty;
                }
            }
        }

        public bool Visible
        {
            get { return _visible; }
            set
            {
                // HideCaret is called only on a change from visible to hidden; every
                // assignment of true calls ShowCaret.
                if ( !value && _visible )
                {
                    User32Wrappers.HideCaret(_control.Handle);
                } else if ( value )
                {
                    User32Wrappers.ShowCaret(_control.Handle);
                }
                _visible = value;
            }
        }

        #endregion

        #region Interna

        /// <summary>
        /// <para>Checks, if the height of the current text line is still the same as the 
        /// height of the caret. If not, the caret will be destroyed and recreated with
        /// the correct size.</para>
        /// 
        /// <para>The caret position is also updated.</para>
        /// </summary>
        public void ValidatePosition()
        {
            if (!this._created)
            {
                return;
            }

            int height = this._control.GetLineSize(Line).Height;
            Point p = this._control.GetPointFromLineColumn(Line, Column);
            // A height mismatch recreates the caret through ValidateFont, which re-enters this
            // method once with matching heights before the final SetCaretPos below.
            if ( height != Size.Height )
            {
                ValidateFont();
            }


            User32Wrappers.SetCaretPos(p.X, p.Y);
        }

        public void ValidateFont()
        {
            if ( !_created )
            {
                return;
            }
            if ( _created )
            {
                User32Wrappers.DestroyCaret();
            }
            _created = false;

            this._size.Height = this._control.GetLineSize(Line).Height;
            _CreateSelf();
        }

        public event Action PositionChanged;

        protected virtual void OnPositionChanged(EventArgs e)
        {
            PositionChanged?.Invoke();
        }

        private void _GotFocus(object sender, System.EventArgs e)
        {
            // Creation is retried up to 99 times because _CreateSelf leaves _created false when
            // CreateCaret fails or the control is not reported as focused.
            int count = 100;
            this._size.Height = this._control.GetLineSize(Line).Height;
            while (!_created && (--count) > 0)
            {
                _CreateSelf();
            }
        }

        private void _LostFocus(object sender, System.EventArgs e)
        {
            // The system caret is shared by the thread's windows, so it is given up when focus
            // leaves.
            User32Wrappers.DestroyCaret();
            _created = false;
        }

        private void _CreateSelf()
        {
            // Only a focused control may own the caret, and an existing caret is never created
            // twice.
            if (_created || !_control.Focused)
            {
                return;
            }
            switch (CaretMode)
            {
                case TextCaretMode.Insert:
                    this._created = User32Wrappers.CreateCaret(_control.Handle, 0, Size.Width, Size.Height);
                    break;
                case TextCaretMode.Overwrite:
                    this._created = User32Wrappers.CreateCaret(_control.Handle, 0, Size.Width, Size.Height);
                    break;
            }
            _SetPosition();

            // A newly created Win32 caret stays hidden until ShowCaret is called.
            if (_visible)
            {
                User32Wrappers.ShowCaret(_control.Handle);
            }
        }

        private void _SetPosition()
        {
            ValidatePosition();
            OnPositionChanged(EventArgs.Empty);
        }

        public void Dispose()
        {
            _control.GotFocus -= _GotFocus;
            _control.LostFocus -= _LostFocus;
            if (_created)
            {
                User32Wrappers.DestroyCaret();
            }
            _created = false;
        }
        #endregion
    }


}
