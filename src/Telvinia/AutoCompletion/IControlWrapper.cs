/*
 * Defines the contract between an editing control and the completion machinery. It covers caret
 * queries as an index, a point and a screen rectangle, and text editing and reading. It also holds
 * the text and icon providers, the popup configuration and status, and events for showing, hiding,
 * edits, caret moves, clipboard actions and errors. HandleError and ErrorFlag expose the error
 * handling to callers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Telvinia.AutoCompletion
{
    public interface IControlWrapper
    {
        Control Control { get; set; }
        event EventHandler Showing;
        event EventHandler Hiding;
        event CompletionErrorEventHandler Error;
        event EventHandler ContextChanged;
        event EventHandler ClipAreaChanged;
        event TextChangedEventHandler TextChanged;
        event EventHandler CaretChanged;
        event EventHandler CopyEv;
        event EventHandler CutEv;
        event EventHandler PasteEv;
        Int32 getCaretPositionInt();
        Point getCaretPositionPt();
        Rectangle getCaretPosScreen();
        void setCaretPositionInt(Int32 newPosition);
        void removeText(Int32 start, Int32 length);
        void insertText(Int32 start, String text);
        String getLine(Int32 i);
        String getText();
        CompletionWindowConfig Conf { get; set; }
        CompletionWindowStatus State { get; set; }
        ITextProvider getTextProvider();
        event EventHandler TextProviderChanged;
        IIconProvider getIconProvider();
        event EventHandler IconProviderChanged;
        void HandleError();
        Boolean ErrorFlag { get; }
    }
}
