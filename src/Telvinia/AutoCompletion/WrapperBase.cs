/*
 * Provides the shared plumbing for wrappers that connect a Windows Forms control to the completion
 * popup. Subclasses supply caret and text access, while this class holds the text and icon
 * providers, the configuration, the status object and the popup window. Each onX method raises its
 * matching event, with this wrapper as the sender when none is given. A CompletionException thrown
 * by a handler is swallowed; any other exception goes to HandleError, which raises Error, hides
 * the popup and latches ErrorFlag. Once the flag is set, every raiser except onError returns
 * without raising anything.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Telvinia.AutoCompletion
{
    public abstract class WrapperBase : IControlWrapper
    {
        /// <summary>
        /// Once this is true, every event raiser except onError returns at once. Only HandleError
        /// sets it, and nothing in this class clears it.
        /// </summary>
        protected Boolean _ErrorFlag;
        private CompletionWindowConfig _conf;
        private CompletionWindowStatus _status;
        protected PopupWindow _complWin;
        protected ITextProvider _textP;
        protected IIconProvider _iconP;

        public abstract Control Control
        {
            get; set;
        }
        public abstract Int32 getCaretPositionInt();
        public abstract Point getCaretPositionPt();
        public abstract Rectangle getCaretPosScreen();
        public abstract void setCaretPositionInt(Int32 newPosition);
        public abstract void removeText(Int32 start, Int32 length);
        public abstract void insertText(Int32 start, String text);
        public abstract String getLine(Int32 i);
        public abstract String getText();

        /// <summary>
        /// The order matters. _conf must exist before its DefaultIconSize is pushed into the icon
        /// provider, and State must be built and initialised before its Showing and Hiding events
        /// are bridged to this wrapper's own events. A null iconProvider fails at the Size
        /// assignment. The popup window is created last, once the providers, configuration and
        /// status are in place.
        /// </summary>
        public WrapperBase(IIconProvider iconProvider, ITextProvider textprovider)
        {
            _iconP = iconProvider;
            _textP = textprovider;
            _conf = new CompletionWindowConfig();
            _iconP.Size = Conf.DefaultIconSize;
            State = new CompletionWindowStatus(this);
            State.initStatus();
            // These lambdas drop the status object's sender and args, so Showing and Hiding
            // subscribers receive this wrapper as sender and null args.
            State.Showing += (o1, e1) => { onShowing(); };
            State.Hiding += (o1, e1) => { onHiding(); };
            _complWin = new PopupWindow(this);
        }

        public Boolean ErrorFlag
        {
            get { return _ErrorFlag; }
        }
        /// <summary>
        /// Runs at most once, because the early return turns repeat calls into no-ops. Error is
        /// raised and the popup hidden before the flag is set, so an exception thrown by an Error
        /// handler escapes from here and leaves the flag false.
        /// </summary>
        public void HandleError()
        {
            if (_ErrorFlag)
                return;
            onError();
            complWin.Hide();
            _ErrorFlag = true;
        }

        public event EventHandler CopyEv;
        /// <summary>
        /// Raises CopyEv, using this wrapper and EventArgs.Empty when the arguments are null. A
        /// CompletionException from a handler is swallowed, but multicast invocation stops at the
        /// handler that threw, so later subscribers are skipped. Any other exception calls
        /// HandleError, which disables every later event.
        /// </summary>
        public void onCopyEv(System.Object sender = null, EventArgs args = null)
        {
            if (_ErrorFlag)
                return;
            try
            {
                CopyEv?.Invoke(sender != null ? sender : this, args != null ? args : EventArgs.Empty); 
            }
            catch(CompletionException ex)
            {
                return;
            }
            catch (Exception ex)
            {
                HandleError();
                return;
            }
        }

        public event EventHandler CutEv;
        /// <summary>
        /// Follows the same pattern as onCopyEv, for CutEv.
        /// </summary>
        public void onCutEv(System.Object sender = null, EventArgs args = null)
        {
            if (_ErrorFlag)
                return;
            try
            {
                CutEv?.Invoke(sender != null ? sender : this, args != null ? args : EventArgs.Empty);
            }
            catch (CompletionException ex)
            {
                return;
            }
            catch (Exception ex)
            {

                HandleError();
                return;
            }
        }

        public event EventHandler PasteEv;
        /// <summary>
        /// Follows the same pattern as onCopyEv, for PasteEv.
        /// </summary>
        public void onPasteEv(System.Object sender = null, EventArgs args = null)
        {
            if (_ErrorFlag)
                return;
            try
            {
                PasteEv?.Invoke(sender != null ? sender : this, args != null ? args : EventArgs.Empty);
            }
            catch (CompletionException ex)
            {
                return;
            }
            catch (Exception ex)
            {

                HandleError();
                return;
            }
        }

        public event TextChangedEventHandler TextChanged;
        /// <summary>
        /// Unlike the other raisers, a null args is passed through unchanged, so TextChanged
        /// handlers must accept null event data.
        /// </summary>
        public void onTextChanged(object sender = null, TextChangedEventArgs args = null)
        {

            if (_ErrorFlag)
                return;
            try
            {
                TextChanged?.Invoke(sender != null ? sender : this, args);
            }
            catch (CompletionException ex)
            {
                return;
            }
            catch (Exception ex)
            {

                HandleError();
                return;
            }
        }

        public event EventHandler ContextChanged;
        /// <summary>
        /// Follows the same pattern as onCopyEv, for ContextChanged.
        /// </summary>
        public void onContextChanged(object sender = null, EventArgs args = null)
        {
            if (_ErrorFlag)
                return;
            try
            {
                ContextChanged?.Invoke(sender != null ? sender : this, args != null ? args : EventArgs.Empty);
            }
            catch (CompletionException ex)
            {
                return;
            }
            catch (Exception ex)
            {

                HandleError();
                return;
            }
        }

        public event EventHandler CaretChanged;
        /// <summary>
        /// Follows the same pattern as onCopyEv, for CaretChanged.
        /// </summary>
        public void onCaretChanged(object sender = null, EventArgs args = null)
        {
            if (_ErrorFlag)
                return;
            try
            {
                CaretChanged?.Invoke(sender != null ? sender : this, args != null ? args : EventArgs.Empty);
            }
            catch (CompletionException ex)
            {
                return;
            }
            catch (Exception ex)
            {

                HandleError();
                return;
            }
        }

        public event EventHandler ClipAreaChanged;
        /// <summary>
        /// Follows the same pattern as onCopyEv, for ClipAreaChanged.
        /// </summary>
        public void onClipAreaChanged(System.Object sender = null, EventArgs args = null)
        {
            if (_ErrorFlag)
                return;
            try
            {
                ClipAreaChanged?.Invoke(sender != null ? sender : this, args != null ? args : EventArgs.Empty);
            }
            catch (CompletionException ex)
            {
                return;
            }
            catch (Exception ex)
            {

                HandleError();
                return;
            }
        }

        public event EventHandler Showing;
        /// <summary>
        /// Reached through the State.Showing bridge set up in the constructor. A null args stays
        /// null here rather than becoming EventArgs.Empty, and the handler is copied to a local
        /// before the null check.
        /// </summary>
        protected void onShowing(System.Object sender = null, EventArgs args = null)
        {
            if (_ErrorFlag)
                return;
            try
            {
                EventHandler handler = Showing;
                handler?.Invoke(sender != null ? sender : this, args != null ? args : null);
            }
            catch (CompletionException ex)
            {
                return;
            }
            catch (Exception ex)
            {

                HandleError();
                return;
            }
        }

        public event EventHandler Hiding;
        /// <summary>
        /// Mirrors onShowing for Hiding, including passing null args through.
        /// </summary>
        protected void onHiding(System.Object sender = null, EventArgs args = null)
        {
            if (_ErrorFlag)
                return;
            try
            {
                EventHandler handler = Hiding;
                handler?.Invoke(sender != null ? sender : this, args != null ? args : null);
            }
            catch (CompletionException ex)
            {
                return;
            }
            catch (Exception ex)
            {
                HandleError();
                return;
            }
        }

        /// <summary>
        /// Replacing the configuration later does not resize icons, because DefaultIconSize is
        /// copied into the icon provider only in the constructor.
        /// </summary>
        public CompletionWindowConfig Conf
        {
            get
            {
                return _conf;
            }
            set
            {
                _conf = value;
            }
        }

        public CompletionWindowStatus State
        {
            get
            {
                return _status;
            }
            set
            {
                _status = value;
            }
        }
        /// <summary>
        /// Publicly settable, and HandleError hides whichever window this holds at the time it
        /// runs.
        /// </summary>
        public PopupWindow complWin
        {
            get
            {
                return _complWin;
            }
            set
            {
                _complWin = value;
            }
        }
        public ITextProvider getTextProvider()
        {
            return _textP;
        }
        public IIconProvider getIconProvider()
        {
            return _iconP;
        }

        public event EventHandler TextProviderChanged;
        /// <summary>
        /// Follows the same pattern as onCopyEv. _textP is never reassigned in this class, so
        /// raising this does not by itself change what getTextProvider returns.
        /// </summary>
        public void onTextProviderChanged(object sender = null, EventArgs args = null)
        {
            if (_ErrorFlag)
                return;
            try
            {
                TextProviderChanged?.Invoke(sender != null ? sender : this, args != null ? args : EventArgs.Empty);
            }
            catch (CompletionException ex)
            {
                return;
            }
            catch (Exception ex)
            {
                HandleError();
                return;
            }
        }

        public event EventHandler IconProviderChanged;
        public void onIconProviderChanged(object sender = null, EventArgs args = null)
        {
            if (_ErrorFlag)
                return;
            try
            {
                IconProviderChanged?.Invoke(sender != null ? sender : this, args != null ? args : EventArgs.Empty);
            }
            catch (CompletionException ex)
            {
                return;
            }
            catch (Exception ex)
            {
                HandleError();
                return;
            }
        }


        public event CompletionErrorEventHandler Error;
        /// <summary>
        /// Not guarded by ErrorFlag and not wrapped in try/catch, so it runs even after a failure
        /// and lets handler exceptions reach the caller. Missing args become a
        /// CompletionErrorEventArgs built from the string "unknown".
        /// </summary>
        protected void onError(System.Object sender = null, CompletionErrorEventArgs args = null)
        {
            Error?.Invoke(sender != null ? sender : this, args != null ? args : new CompletionErrorEventArgs("unknown"));
        }
    }
}
