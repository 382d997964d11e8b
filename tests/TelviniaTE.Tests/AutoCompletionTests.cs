/*
 * Tests drive auto completion through a wrapper around a WinForms TextBox, fed by a provider with
 * four fixed words. Each test types by replacing the whole text, putting the caret at its end and
 * raising onTextChanged. It then reads the popup state and window, and presses keys through
 * complWin.HandleKey, whose return value tells whether the popup took the key.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telvinia.AutoCompletion;
using Telvinia.Data.Base;
using Xunit;

namespace TelviniaTE.Tests
{
    // Auto completion (WrapperBase, CompletionWindowStatus, PopupWindow) over a plain text box.
    public class AutoCompletionTests
    {
        private class Texts : ITextProvider, IIconProvider
        {
            private readonly string[] words = { "translation", "transfer", "tree", "tra" };
            public event EventHandler TextSourceChanged;
            public IEnumerable<string> getSourceTexts() => words;
            public IEnumerable<string> getComparableTexts() => words;
            public IEnumerable<string> getDisplayedTexts() => words.Select(w => w.ToUpper());
            public Cul getCultureInfo() => null;
            public int getIconIndex(object item) => 0;
            public IEnumerable<object> getSourceObjects() => words;
            public Bitmap getIcon(int n) => null;
            public Bitmap getIcon(object o) => null;
            public Size Size { get; set; }
        }

        private class TextBoxWrapper : WrapperBase
        {
            private readonly TextBox tb = new TextBox();
            public TextBoxWrapper(Texts t) : base(t, t) { }
            /// <summary>
            /// The caret is moved before onTextChanged so the wrapper, which reads it through
            /// getCaretPositionInt, finds it right after the typed word.
            /// </summary>
            public void type(string s) { tb.Text = s; tb.SelectionStart = s.Length; onTextChanged(); }
            /// <summary>
            /// The setter ignores its value, so the wrapper always works on this one TextBox.
            /// </summary>
            public override Control Control { get => tb; set { } }
            public override int getCaretPositionInt() => tb.SelectionStart;
            public override Point getCaretPositionPt() => Point.Empty;
            public override Rectangle getCaretPosScreen() => Rectangle.Empty;
            public override void setCaretPositionInt(int newPosition) => tb.SelectionStart = newPosition;
            public override void removeText(int start, int length) => tb.Text = tb.Text.Remove(start, length);
            public override void insertText(int start, string text) => tb.Text = tb.Text.Insert(start, text);
            public override string getLine(int i) => tb.Lines[i];
            public override string getText() => tb.Text;
        }

        /// <summary>
        /// xUnit builds a new class instance for each test, so every test starts with a fresh
        /// wrapper and a hidden popup.
        /// </summary>
        private readonly TextBoxWrapper w = new TextBoxWrapper(new Texts());

        [Fact]
        public void TypingOffersLongerTextsAndEnterInsertsTheChosenOne()
        {
            Assert.False(w.State.Visible);
            w.type("the tra");
            Assert.True(w.State.Visible);
            Assert.True(w.complWin.Visible);
            // The expected text below holds only if Down moves the choice from the first offered
            // word to transfer.
            Assert.True(w.complWin.HandleKey(Keys.Down));
            Assert.True(w.complWin.HandleKey(Keys.Enter));
            // The caret is expected at 12, the length of "the transfer", right after the inserted
            // word.
            Assert.Equal("the transfer", w.getText());
            Assert.Equal(12, w.getCaretPositionInt());
            Assert.False(w.State.Visible);
            // Once the popup is hidden, Enter is no longer taken and is left to the text box.
            Assert.False(w.complWin.HandleKey(Keys.Enter));
        }

        [Fact]
        public void EscapeHidesUntilTheNextCharacterAndNothingShowsWithoutMatches()
        {
            w.type("tr");
            Assert.True(w.complWin.HandleKey(Keys.Escape));
            Assert.False(w.State.Visible);
            w.type("tra");
            Assert.True(w.State.Visible);
            w.type("tray");
            Assert.False(w.State.Visible);
            // A trailing space after a matching prefix is expected to offer nothing.
            w.type("tra ");
            Assert.False(w.State.Visible);
        }

        [Fact]
        public void AnErrorInAHandlerEndsTheCompletion()
        {
            string msg = null;
            w.Error += (o, e) => msg = e.Message;
            // The handler throws while type runs. The test expects the wrapper to catch this, set
            // ErrorFlag, hide the popup and raise Error with the text "unknown" rather than the
            // exception's own message.
            w.TextChanged += (o, e) => throw new InvalidOperationException();
            w.type("tra");
            Assert.True(w.ErrorFlag);
            Assert.False(w.State.Visible);
            Assert.False(w.complWin.Visible);
            Assert.Equal("unknown", msg);
        }
    }
}
