/*
 * Editing key actions that insert a tab at the caret or switch the caret between insert and
 * overwrite mode. The tab insert also refreshes the stored screen anchor that vertical moves rely
 * on.
 */
using Telvinia.Data.RalroRix;

namespace Telvinia.TE.Forms
{
    class InsertTabCharacter : AbstractKeyAction
    {
        public override bool Run(TETextBox textbox)
        {
            // A read-only text box leaves the document untouched and returns false.
            if (textbox.ReadOnly == true)
            {
                return false;
            }

            var area = textbox.TextArea;

            ExDocumentIFTxt.Insert(area.Doc, area.Caret.Line, area.Caret.Column, "\t");
            // The caret moves one column past the new tab, e.g. from column 4 to 5, and the screen
            // anchor is then refreshed to match.
            area.Caret.Column++;

            area._TmpCaretPosition = area.Caret.ScreenPosition;
            return true;
        }
    }

    class SwitchEditMode : AbstractKeyAction
    {
        public override bool Run(TETextBox textbox)
        {
            switch (textbox.TextArea.Caret.CaretMode)
            {
                case TextCaretMode.Insert:
                    textbox.TextArea.Caret.CaretMode = TextCaretMode.Overwrite;
                    break;

                case TextCaretMode.Overwrite:
                    textbox.TextArea.Caret.CaretMode = TextCaretMode.Insert;
                    break;

                // Any other caret mode is left as it is, yet Run still returns true.
                default:
                    break;
            }
            return true;
        }
    }

}
