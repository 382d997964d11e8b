/*
 * These tests feed keystrokes to the TextArea of a TETextBox by calling Control's protected
 * OnKeyPress and OnKeyDown through reflection. This makes input take the same handler path as real
 * keys, with no window shown. Each test parses WCF into a fresh box and sets the caret or a
 * selection. It then sends keys and compares the markup from GetData with WCF changed by string
 * Replace calls, so the markup around each edit must come back byte for byte.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Telvinia.Data.Base;
using Telvinia.Data.RalroRix;
using Telvinia.TE.Forms;
using Xunit;

namespace TelviniaTE.Tests
{
    // The text box the translation grid edits its cells in (TETextBox over its TextArea): typing,
    // selection, deletion, undo/redo and the clipboard on a formatted document, written back as markup.
    public class TextEditingTests
    {
        // "motor start  ok": "start" bold (columns 6-10), a field at column 12.
        const string WCF = "<text>motor <b>start</b> <field type=\"tag\"><handle>7</handle><length>4</length></field> ok</text>";

        static TETextBox box(string raw)
        {
            // The parser is set in the initializer, so it is in place before Parse reads the
            // markup.
            var tb = new TETextBox { Parser = TEContentType.WinCCFlex.GetParser() };
            tb.Parse(raw);
            return tb;
        }

        static void type(TETextBox tb, string s)
        {
            // The method is looked up on Control and invoked on TextArea, and reflection
            // dispatches it to whatever override TextArea has.
            MethodInfo m = typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance);
            // Each character is a separate key press, so typing "XY" is two edits.
            foreach (char c in s)
                m.Invoke(tb.TextArea, new object[] { new KeyPressEventArgs(c) });
        }

        static void key(TETextBox tb, Keys k, int times = 1)
        {
            // The modifiers are OR-ed into the Keys value given to KeyEventArgs, which derives
            // Shift and Control from it.
            MethodInfo m = typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance);
            for (int i = 0; i < times; i++)
                m.Invoke(tb.TextArea, new object[] { new KeyEventArgs(k) });
        }

        static void caret(TETextBox tb, int column)
        {
            tb.CaretPosition = DocPosFac.Create(0, column);
        }

        [Fact]
        public void TypingInsideAFormattedWordExtendsItsFormatAndKeepsTheField()
        {
            TETextBox tb = box(WCF);
            // Column 8 lies between "st" and "art" inside the bold run, so the typed text joins
            // that run and the caret moves from 8 to 10.
            caret(tb, 8);
            type(tb, "XY");
            Assert.Equal(WCF.Replace("start", "stXYart"), tb.GetData());
            Assert.Equal(10, tb.CaretPosition.Column);
        }

        [Fact]
        public void ShiftArrowsSelectAndTypingReplacesTheSelection()
        {
            TETextBox tb = box(WCF);
            key(tb, Keys.Shift | Keys.Right, 3);
            key(tb, Keys.Shift | Keys.Left);
            Assert.Equal("mo", tb.Selection.GetText());
            key(tb, Keys.Control | Keys.Shift | Keys.Right);
            Assert.Equal("motor ", tb.Selection.GetText());
            type(tb, "pump ");
            Assert.Equal(WCF.Replace("motor", "pump"), tb.GetData());
            Assert.Null(tb.Selection);
        }

        [Fact]
        public void DeleteAndBackspaceRemoveCharactersButKeepFieldsOfACell()
        {
            TETextBox tb = box(WCF);
            tb.KeepImages = true;
            // Backspace at 13 hits the field at 12, which KeepImages keeps. Delete at 13 removes
            // the space before "ok". Delete at 12 meets the field again. Backspace at 8 removes
            // the "t" at 7, leaving the caret at 7.
            caret(tb, 13);
            key(tb, Keys.Back);
            caret(tb, 13);
            key(tb, Keys.Delete);
            caret(tb, 12);
            key(tb, Keys.Delete);
            caret(tb, 8);
            key(tb, Keys.Back);
            Assert.Equal(WCF.Replace("start", "sart").Replace("</field> ok", "</field>ok"), tb.GetData());
            Assert.Equal(7, tb.CaretPosition.Column);
        }

        [Fact]
        public void UndoTakesBackEditsBehindAFieldAndADeletedFormatRedoDoesThemAgain()
        {
            TETextBox tb = box(WCF);
            caret(tb, 16);
            type(tb, "!");
            tb.Select(DocPosFac.Create(0, 6), DocPosFac.Create(0, 11));
            key(tb, Keys.Delete);
            Assert.Equal(WCF.Replace("<b>start</b>", "").Replace("ok<", "ok!<"), tb.GetData());

            // The first undo restores the deleted bold "start" and the second takes back "!". One
            // redo then retypes "!" only.
            key(tb, Keys.Control | Keys.Z, 2);
            Assert.Equal(WCF, tb.GetData());
            key(tb, Keys.Control | Keys.Y);
            Assert.Equal(WCF.Replace("ok<", "ok!<"), tb.GetData());
        }

        [Fact]
        public void CutAndPasteMoveFormattedTextAndPasteOverASelectionUndoesInOneStep()
        {
            TETextBox tb = box(WCF);
            tb.Select(DocPosFac.Create(0, 6), DocPosFac.Create(0, 11));
            key(tb, Keys.Control | Keys.X);
            Assert.Equal(WCF.Replace("<b>start</b>", ""), tb.GetData());
            caret(tb, 0);
            key(tb, Keys.Control | Keys.V);
            Assert.Equal(WCF.Replace("motor <b>start</b>", "<b>start</b>motor "), tb.GetData());

            Clipboard.SetText("go");
            // Columns 0-5 now cover the pasted "start". Pasting "go" replaces it, and a single
            // Ctrl+Z restores the whole state before the paste.
            tb.Select(DocPosFac.Create(0, 0), DocPosFac.Create(0, 5));
            key(tb, Keys.Control | Keys.V);
            Assert.Equal(WCF.Replace("motor <b>start</b>", "gomotor "), tb.GetData());
            key(tb, Keys.Control | Keys.Z);
            Assert.Equal(WCF.Replace("motor <b>start</b>", "<b>start</b>motor "), tb.GetData());
        }

        [Fact]
        public void CopyKeepsTheDocumentAndReadOnlyRefusesEdits()
        {
            TETextBox tb = box(WCF);
            tb.SelectAll();
            tb.Copy();
            Assert.Equal("motor start  ok", Clipboard.GetText());
            tb.ReadOnly = true;
            key(tb, Keys.Delete);
            type(tb, "x");
            Assert.False(tb.Paste(false));
            Assert.Equal(WCF, tb.GetData());
        }
    }
}
