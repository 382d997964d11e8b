/*
 * The popup subscribes to the wrapper's text, caret, context, Showing and Hiding events, and it
 * gets keys from the wrapper through HandleKey. On each text change it finds the word before the
 * caret and collects the matching entries. It then updates the reasons in the wrapper's State, and
 * the Showing and Hiding events that follow show or hide the form. The list items, _insTexts and
 * _objs are parallel lists that share one index.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Telvinia.AutoCompletion
{
    /// <summary>
    /// The completion list below the caret: offers the texts of the text provider that begin with the
    /// word before the caret; Enter, Tab or a double click puts the chosen one in place of the word
    /// </summary>
    public class PopupWindow : Form
    {
        /// <summary>
        /// The list never holds more than this many matches.
        /// </summary>
        private const Int32 MaxItems = 10;
        private readonly WrapperBase _w;
        private readonly ListBox _list = new ListBox();
        /// <summary>
        /// Kept index-aligned with _list.Items and replaced together with it in hTextChanged.
        /// </summary>
        private List<String> _insTexts = new List<String>();
        private List<Object> _objs = new List<Object>();
        /// <summary>
        /// The word range that insert replaces, as found at the last text change.
        /// </summary>
        private Int32 _wordStart;
        private Int32 _wordLength;

        public PopupWindow(WrapperBase w)
        {
            _w = w;
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            _list.Dock = DockStyle.Fill;
            _list.DrawMode = DrawMode.OwnerDrawFixed;
            // Each row is as tall as the larger of the font and the icon, so that icons fit.
            _list.ItemHeight = Math.Max(_list.Font.Height, w.getIconProvider().Size.Height);
            _list.DrawItem += hDrawItem;
            _list.DoubleClick += (o, e) => insert();
            Controls.Add(_list);

            w.TextChanged += hTextChanged;
            // Caret moves and cell changes only set reasons here; hTextChanged is what clears
            // CaretPosChanged.
            w.CaretChanged += (o, e) => w.State.Set(SF.CaretPosChanged);
            w.ContextChanged += (o, e) => w.State.Set(SF.CellChanged);
            w.Showing += (o, e) => showAtCaret();
            w.Hiding += (o, e) => Hide();
        }

        /// <summary>
        /// Lets the form show without taking focus, so typing stays in the text control.
        /// </summary>
        protected override Boolean ShowWithoutActivation
        {
            get { return true; }
        }

        /// <summary>
        /// Keys of the text control while the list shows: Up/Down choose, Enter/Tab insert, Escape closes
        /// </summary>
        /// <returns>true if the key was used here</returns>
        public Boolean HandleKey(Keys key)
        {
            // While the list is hidden, every key is left to the text control.
            if (!_w.State.Visible)
                return false;
            switch (key)
            {
                case Keys.Up:
                    // The selection stays at the top: from 0, or from -1 with nothing selected, it
                    // goes to 0.
                    _list.SelectedIndex = Math.Max(0, _list.SelectedIndex - 1);
                    return true;
                case Keys.Down:
                    // The selection stays at the last item once it is there.
                    _list.SelectedIndex = Math.Min(_list.Items.Count - 1, _list.SelectedIndex + 1);
                    return true;
                case Keys.Enter:
                case Keys.Tab:
                    insert();
                    return true;
                case Keys.Escape:
                    // Escape only adds the EscKey reason; the next text change clears it.
                    _w.State.Set(SF.EscKey);
                    return true;
            }
            return false;
        }

        private void hTextChanged(Object sender, TextChangedEventArgs e)
        {
            String txt = _w.getText();
            Int32 caret = _w.getCaretPositionInt();
            _wordStart = caret;
            // Walks back over letters and digits; with text "foo bar1" and the caret at 8, the
            // word starts at 4 with length 4, giving "bar1".
            while (_wordStart > 0 && Char.IsLetterOrDigit(txt[_wordStart - 1]))
                _wordStart--;
            _wordLength = caret - _wordStart;
            String word = txt.Substring(_wordStart, _wordLength);

            ITextProvider tp = _w.getTextProvider();
            // The four sequences are read as lists and indexed with the same i, so they are taken
            // as aligned.
            List<String> cmps = tp.getComparableTexts().ToList();
            List<String> disps = tp.getDisplayedTexts().ToList();
            List<String> srcs = tp.getSourceTexts().ToList();
            List<Object> objs = tp.getSourceObjects().ToList();
            // A match needs a non-empty word and a comparable text that is strictly longer and
            // starts with the word, ignoring case. With word "ab", "abc" matches but "ab" does
            // not. The first ten in provider order are kept.
            List<Int32> hits = Enumerable.Range(0, cmps.Count)
                .Where(i => word.Length > 0 && cmps[i].Length > word.Length && cmps[i].StartsWith(word, StringComparison.CurrentCultureIgnoreCase))
                .Take(MaxItems).ToList();
            _list.Items.Clear();
            _list.Items.AddRange(hits.Select(i => (Object)disps[i]).ToArray());
            _insTexts = hits.Select(i => srcs[i]).ToList();
            _objs = hits.Select(i => objs[i]).ToList();
            // Preselects the first match so that Enter or Tab works at once.
            if (hits.Count > 0)
                _list.SelectedIndex = 0;

            // A text change clears these reasons, and then the two lines below set or clear the
            // empty-word and empty-list reasons.
            _w.State.Reset(SF.weakSupp | SF.EscKey | SF.CaretPosChanged);
            if (word.Length == 0) _w.State.Set(SF.EmptyString); else _w.State.Reset(SF.EmptyString);
            if (hits.Count == 0) _w.State.Set(SF.EmptyListBox); else _w.State.Reset(SF.EmptyListBox);
            // Moves and resizes the form for the new word and item count, even when it is already
            // showing.
            if (_w.State.Visible)
                showAtCaret();
        }

        private void insert()
        {
            // With nothing selected, nothing is inserted.
            if (_list.SelectedIndex < 0)
                return;
            String ins = _insTexts[_list.SelectedIndex];
            Int32 start = _wordStart;
            // Replaces the word with the source text and puts the caret after it; word "ab" at 4
            // with insert text "abcdef" leaves the caret at 10.
            _w.removeText(start, _wordLength);
            _w.insertText(start, ins);
            _w.setCaretPositionInt(start + ins.Length);
            _w.State.Set(SF.PopupInsert);
        }

        private void showAtCaret()
        {
            Rectangle caret = _w.getCaretPosScreen();
            // Sits just under the caret, 250 pixels wide and one row per item plus 4 pixels tall,
            // and at least one row tall.
            Bounds = new Rectangle(caret.Left, caret.Bottom, 250, _list.ItemHeight * Math.Max(1, _list.Items.Count) + 4);
            Enabled = Type.GetType("Mono.Runtime") == null; // Mono's Form.Show gives the keyboard focus to the list (or the form) despite ShowWithoutActivation; shown disabled, it takes none: the text keeps it
            Show();
            // Re-enabled right after Show so the list answers the mouse again.
            Enabled = true;
        }

        private void hDrawItem(Object sender, DrawItemEventArgs e)
        {
            // The index is -1 when there are no items to draw.
            if (e.Index < 0)
                return;
            e.DrawBackground();
            IIconProvider ip = _w.getIconProvider();
            // A null icon is skipped, but the text is still shifted by the icon width so the rows
            // line up.
            Bitmap icon = ip.getIcon(_w.getTextProvider().getIconIndex(_objs[e.Index]));
            if (icon != null)
                e.Graphics.DrawImage(icon, e.Bounds.Left, e.Bounds.Top, ip.Size.Width, ip.Size.Height);
            TextRenderer.DrawText(e.Graphics, _list.Items[e.Index].ToString(), e.Font,
                new Point(e.Bounds.Left + ip.Size.Width + 2, e.Bounds.Top), e.ForeColor);
            e.DrawFocusRectangle();
        }
    }
}
