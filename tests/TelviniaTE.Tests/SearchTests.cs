/*
 * Tests the find and replace engines on a virtual-mode DataGridView whose cells are read from and
 * written back to a DataTable. Each call builds SearchEventArgs through args, which always limits
 * the search to column 1. It then hands the engine a new GridTraverser over the grid. The engine
 * starts from the grid's current cell and selection, so calls made one after another move through
 * the matches. Results are checked by row, column and indices, and by the text selected in the
 * editing TextBox. Msgs records the id of each message an engine reports instead of showing it.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.TE.Components.Search;
using Xunit;

namespace TelviniaTE.Tests
{
    // Find and replace in a grid (search engines of Telvinia.TE.Components.Search over GridTraverser), the grid in virtual mode over a table
    // like the translation window; column 1 is searched, column 0 holds decoys.
    public class SearchTests
    {
        /// <summary>
        /// Runs each Invoke action at once and adds the message id from ShowError, ShowInfoW,
        /// ShowInfo and ShowWarning to Ids; yes/no questions answer true and the three-way ones
        /// default(DiaRes).
        /// </summary>
        private class Msgs : TEMessageBoxIF
        {
            /// <summary>
            /// xUnit creates a new instance of the test class for each test, so this list starts
            /// empty in every test and Single() checks that exactly one message was reported.
            /// </summary>
            public readonly List<string> Ids = new List<string>();
            public void Invoke(System.Action a) => a();
            public void Invoke(System.Action a, object o) => a();
            public string Version => "";
            public object Main => null;
            public void ShowError(string textid, params object[] p) => Ids.Add(textid);
            public void ShowInfoW(object win, string id, params object[] p) => Ids.Add(id);
            public void ShowInfo(string id, params object[] p) => Ids.Add(id);
            public void ShowWarning(string id, params object[] p) => Ids.Add(id);
            public bool ShowYesNo(string hd, string id, params object[] p) => true;
            public DiaRes ShowYesNoCancel(string hd, string id, params object[] p) => default(DiaRes);
            public DiaRes ShowYesNoCancelNoAsDefault(string hd, string id, params object[] p) => default(DiaRes);
            public bool ShowYesNoNoAsDefault(string hd, string id, params object[] p) => true;
            public void ShowStacktrace(System.Exception x) { }
        }

        /// <summary>
        /// Only RowsFiltered is set; ReplaceAllAndSelectLast receives it, and the test fills it
        /// with every row of the table.
        /// </summary>
        private class Cache : RowCacheIF<int, DataTable, DataRow>
        {
            public List<DataRow> RowsFiltered { get; set; }
        }

        private readonly Msgs msgs = new Msgs();
        private readonly DataTable tbl = new DataTable();
        private readonly DataGridView dgv = new DataGridView { VirtualMode = true, AllowUserToAddRows = false };

        public SearchTests()
        {
            tbl.Columns.Add("id");
            tbl.Columns.Add("tgt");
            // Column 0 holds "file" in every row but is never searched. The targets hold "file" at
            // index 5, "file" at index 9, and "File" at index 0.
            foreach (var t in new[] { "Open file", "Save the file", "File closed" })
                tbl.Rows.Add("file", t);
            dgv.Columns.Add("id", "id");
            dgv.Columns.Add("tgt", "tgt");
            // In virtual mode the grid keeps no values: reads come from tbl, and committed edits
            // are written back, so replacements show up in tbl.Rows.
            dgv.CellValueNeeded += (o, e) => e.Value = tbl.Rows[e.RowIndex][e.ColumnIndex];
            dgv.CellValuePushed += (o, e) => tbl.Rows[e.RowIndex][e.ColumnIndex] = e.Value;
            // Set after the rows are added, because the virtual grid shows exactly this many rows.
            dgv.RowCount = tbl.Rows.Count;
            var frm = new Form();
            frm.Controls.Add(dgv);
            // The grid is shown and focused so it can go into edit mode; the selected text is then
            // read from its editing TextBox.
            frm.Show();
            dgv.Focus();
            // The searches start from row 0, column 1.
            dgv.CurrentCell = dgv[1, 0];
        }

        /// <summary>
        /// The fourth flag of SearchExtraSettings is the opposite of down; by default the search is
        /// case-insensitive, goes down and is not limited to whole words.
        /// </summary>
        private SearchEventArgs args(string find, string rep = null, bool down = true, bool matchCase = false, bool word = false, bool invert = false)
            => new SearchEventArgs(SearchAction.Find, invert, down, new[] { 1 }, new SearchExtraSettings(matchCase, false, word, !down), false)
            { SearchText = find, ReplaceText = rep };

        private SearchResult find(ISearchEngine en, SearchEventArgs e) => en.FindNextAndSelect(new GridTraverser(dgv, e), e);

        /// <summary>
        /// Null while the grid is not editing a cell.
        /// </summary>
        private string selected => (dgv.EditingControl as TextBox)?.SelectedText;

        [Fact]
        public void PlainFindSelectsMatchesDownTheColumnThenReportsTheEnd()
        {
            var en = new SearchEngines(msgs).plainEngine;
            var r = find(en, args("file"));
            // "Open file" matches from index 5, and the end index is 5 + 4 = 9.
            Assert.Equal((0, 1, 5, 9), (r.Row, r.Col, r.StartIndex, r.EndIndex));
            Assert.Equal("file", selected);
            r = find(en, args("file"));
            Assert.Equal((1, 9), (r.Row, r.StartIndex));
            r = find(en, args("file"));
            // Without matchCase, "File" at the start of "File closed" matches.
            Assert.Equal((2, 0), (r.Row, r.StartIndex));
            Assert.Equal("File", selected);
            // No search wraps round past the last row: the fourth search reports NothingFound and
            // shows a single info message.
            Assert.Equal(SearchResultEnum.NothingFound, find(en, args("file")).ReturnState);
            Assert.Equal("info.SearchNothingFound", msgs.Ids.Single());
        }

        [Fact]
        public void MatchCaseAndBackwardSearch()
        {
            var en = new SearchEngines(msgs).plainEngine;
            // With matchCase only "File" in row 2 matches, not the lower-case "file" in rows 0 and
            // 1.
            Assert.Equal(2, find(en, args("File", matchCase: true)).Row);
            // Editing ends before the current cell is moved to row 1.
            dgv.EndEdit();
            dgv.CurrentCell = dgv[1, 1];
            // Going up from row 1, the match inside row 1 itself is found first, and row 0 comes
            // next.
            var r = find(en, args("file", down: false));
            Assert.Equal((1, 9), (r.Row, r.StartIndex));
            Assert.Equal(0, find(en, args("file", down: false)).Row);
        }

        [Fact]
        public void ReplaceFirstSelectsThenReplacesTheSelectionAndSelectsTheNext()
        {
            var en = new SearchEngines(msgs).plainEngine;
            var e = args("file", "document");
            var r = en.ReplaceAndSelectNext(new GridTraverser(dgv, e), e);
            // With nothing selected yet, the first call only selects the match at row 0, index 5
            // and leaves the text as it was.
            Assert.Equal("Open file", tbl.Rows[0][1]);
            Assert.Equal((0, 5), (r.Row, r.StartIndex));
            // The second call replaces the selected "file" and then selects the next match, in row
            // 1 at index 9.
            r = en.ReplaceAndSelectNext(new GridTraverser(dgv, e), e);
            Assert.Equal((1, 9), (r.Row, r.StartIndex));
            Assert.Equal("Open document", tbl.Rows[0][1]);
        }

        [Fact]
        public void ReplaceAllReplacesInEveryRowOfTheSearchedColumnAndSelectsTheLast()
        {
            // This is a whole-word search without matchCase, so "File" in row 2 is replaced as
            // well.
            var e = args("file", "doc", word: true);
            var r = new SearchEngines(msgs).plainEngine.ReplaceAllAndSelectLast(new GridTraverser(dgv, e),
                new Cache { RowsFiltered = tbl.Rows.Cast<DataRow>().ToList() }, e);
            Assert.Equal(new[] { "Open doc", "Save the doc", "doc closed" }, tbl.Rows.Cast<DataRow>().Select(p => p[1]));
            // Column 0 keeps its "file" because only column 1 is searched.
            Assert.Equal("file", tbl.Rows[2][0]);
            // The last replacement is "doc" at the start of row 2, which gives indices 0 to 3.
            Assert.Equal((2, 0, 3, SearchResultEnum.SuccessReplace), (r.Row, r.StartIndex, r.EndIndex, r.ReturnState));
        }

        [Fact]
        public void RegexFindsAndAnIllegalExpressionIsReported()
        {
            var en = new SearchEngines(msgs).rxEngine;
            // With case matched, the only word starting with a capital S is "Save" in row 1, at 0
            // to 4.
            var r = find(en, args(@"\bS\w+", matchCase: true));
            Assert.Equal((1, 0, 4), (r.Row, r.StartIndex, r.EndIndex));
            // The unbalanced "(" does not compile as a pattern, so the engine returns
            // IllegalExpression and reports it once.
            Assert.Equal(SearchResultEnum.IllegalExpression, find(en, args("(")).ReturnState);
            Assert.Equal("info.SearchIllegalExpression", msgs.Ids.Single());
        }

        [Fact]
        public void WildcardStandsForAnyCharacters()
        {
            // Here ? matches one character and * matches any run, so "s?ve*file" covers all of
            // "Save the file", 13 characters.
            var r = find(new SearchEngines(msgs).wcEngine, args("s?ve*file"));
            Assert.Equal((1, 0, 13), (r.Row, r.StartIndex, r.EndIndex));
        }

        [Fact]
        public void CodePageFindsItsCharactersOrWithInvertAnyOther()
        {
            // In "Open file" the first character from the set is 'i', at index 6; the 'f' at 5 is
            // not in the set.
            var r = find(new SearchEngineCodePage(msgs, "il".ToCharArray()), args("il", matchCase: true));
            Assert.Equal((0, 6), (r.Row, r.StartIndex));
            // With invert, a character outside the set matches; every character of "Open file" is
            // in the set, so row 1's 'S' at 0 is the first match.
            r = find(new SearchEngineCodePage(msgs, "Opnefil ".ToCharArray()), args("", invert: true, matchCase: true));
            Assert.Equal((1, 0), (r.Row, r.StartIndex));
        }
    }
}
