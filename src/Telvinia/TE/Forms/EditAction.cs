/*
 * Key actions for the clipboard and for undo history. Copy, cut and paste hand off to the
 * TETextBox, and paste first removes any selected text. Undo and redo move the caret to the
 * position the text box returns. Every Run here returns true whatever the outcome.
 */
namespace Telvinia.TE.Forms
{
    class CopyToClipboard : AbstractKeyAction
    {
        public override bool Run(TETextBox textbox)
        {
            textbox.Copy();
            return true;
        }
    }

    class CutToClipboard : AbstractKeyAction
    {
        public override bool Run(TETextBox textbox)
        {
            textbox.Cut();
            return true;
        }
    }

    class PasteFromClipboard : AbstractKeyAction
    {
        public override bool Run(TETextBox textbox)
        {

            bool deleteSelection = false;
            if ( textbox.TextArea.Doc.HasSelected )
            {
                // Selected text is removed before pasting, and Paste is told through the flag that
                // this removal happened.
                textbox.TextArea.RemoveSelection(false);
                deleteSelection = true;
            }
            

            textbox.Paste(deleteSelection);
            return true;
        }
    }

    class Undo : AbstractKeyAction
    {
        public override bool Run(TETextBox textbox)
        {
            var pos = textbox.Undo();
            // When Undo yields no position the caret stays where it is; otherwise pos.Column
            // becomes the caret's X and pos.Line its Y.
            if ( pos != null )
            {
                textbox.TextArea.Caret.Position = new System.Drawing.Point(pos.Column, pos.Line);
                // _TmpCaretPosition is the screen point that the up, down and page moves start
                // from. Refreshing it keeps the next vertical move anchored to the restored caret.
                textbox.TextArea._TmpCaretPosition = textbox.TextArea.Caret.ScreenPosition;
            }
            return true;
        }
    }

    class Redo : AbstractKeyAction
    {
        public override bool Run(TETextBox textbox)
        {
            var pos = textbox.Redo();
            if (pos != null)
            {
                textbox.TextArea.Caret.Position = new System.Drawing.Point(pos.Column, pos.Line);
                textbox.TextArea._TmpCaretPosition = textbox.TextArea.Caret.ScreenPosition;
            }
            return true;
        }
    }
}
