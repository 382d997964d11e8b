/*
 * Finds and replaces in a grid using a regular expression built from the subclass's Pattern and
 * wrapped for whole-word, whole-cell and case options. StringFind locates one non-empty match in a
 * single text. DocFind walks the cells that GridTraverser yields from the current cell on and runs
 * StringFind in each. The public find and replace methods pass their result to Show, which selects
 * the match in the cell editor or reports an invalid pattern or no match through the message box.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.TE.Components.Search
{
    /// <summary>
    /// Searching and replacing in a grid; the engines differ only in the regular expression
    /// they make from the search text
    /// </summary>
    public abstract class SearchEngineBase : ISearchEngine
    {
        protected readonly TEMessageBoxIF fb;

        protected SearchEngineBase(TEMessageBoxIF fb)
        {
            this.fb = fb;
        }

        /// <summary>
        /// The search text as regular expression
        /// </summary>
        protected abstract string Pattern(SearchEventArgs e);

        protected Regex CreateRegex(SearchEventArgs e)
        {
            string p = Pattern(e);
            // The lookarounds forbid a word character right before or after the match, so "ab"
            // matches in "x ab." but not in "xab" or "abc". The group keeps alternations such as
            // "a|b" inside both checks.
            if (e.MatchWord)
                p = @"(?<!\w)(?:" + p + @")(?!\w)";
            // \A and \z make the match span the whole cell text; this wraps the word form, so both
            // options can hold together.
            if (e.MatchCell)
                p = @"\A(?:" + p + @")\z";
            // Ignoring case uses invariant culture rules, so the result does not depend on the
            // current culture.
            return new Regex(p, e.MatchCase ? RegexOptions.None : RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
        }

        #region ISearchEngine
        public SearchResult StringFind(string txt, int index, SearchEventArgs e)
        {
            Regex rx;
            // An invalid pattern throws ArgumentException; its message is returned in the result
            // instead of the exception.
            try
            {
                rx = CreateRegex(e);
            }
            catch (ArgumentException x)
            {
                return new SearchResult() { ReturnState = SearchResultEnum.IllegalExpression, ResultMessage = x.Message };
            }
            Match found = null;
            if (e.SearchDown)
            {
                // Down: the first non-empty match starting at or after index. Empty matches, such
                // as from "a*", are skipped because they select nothing.
                for (Match m = rx.Match(txt, index); m.Success && found == null; m = m.NextMatch())
                    if (m.Length > 0)
                        found = m;
            }
            else
            {
                // Up: keeps the last non-empty match that ends at or before index. With "ab" in
                // "ab ab ab" and index 5, this is the match at 3, since the one at 6 ends at 8.
                foreach (Match m in rx.Matches(txt))
                    if (m.Length > 0 && m.Index + m.Length <= index)
                        found = m;
            }
            if (found == null)
                return SearchResultFactory.CreateNoneFound(txt, e.SearchDown);
            // The end is exclusive, as in GridPosition.
            return SearchResultFactory.CreateStartStop(found.Index, found.Index + found.Length);
        }

        /// <summary>
        /// First match in search direction; in the current cell from the start of its selection on
        /// </summary>
        public SearchResult DocFindFromPositionStart(GridTraverser gt, SearchEventArgs e) => DocFind(gt, e, gt.Start.StartIndex);

        /// <summary>
        /// First match in search direction; in the current cell from the end of its selection on
        /// </summary>
        public SearchResult DocFindFromPositionEnd(GridTraverser gt, SearchEventArgs e) => DocFind(gt, e, gt.Start.EndIndex);

        /// <summary>
        /// Searching down starts after the current selection and up before it, so the selected
        /// match is not found again.
        /// </summary>
        public SearchResult FindNextAndSelect(GridTraverser gt, SearchEventArgs e)
            => Show(gt, e.SearchDown ? DocFindFromPositionEnd(gt, e) : DocFindFromPositionStart(gt, e));

        /// <summary>
        /// Replaces the selected text if it is a match, then selects the next match;
        /// otherwise only selects the next match
        /// </summary>
        public SearchResult ReplaceAndSelectNext(GridTraverser gt, SearchEventArgs e)
        {
            // Starts from the near side of the selection so that a selected match finds itself.
            // The replace happens only when the result is exactly the current cell and selection;
            // otherwise the found match is just selected.
            SearchResult r = e.SearchDown ? DocFindFromPositionStart(gt, e) : DocFindFromPositionEnd(gt, e);
            if (r.ReturnState != SearchResultEnum.SuccessFind || r.Row != gt.Start.Row || r.Col != gt.Start.Col
                || r.StartIndex != gt.Start.StartIndex || r.EndIndex != gt.Start.EndIndex)
                return Show(gt, r);
            gt.ReplaceInEditor(r, e.ReplaceText);
            // Moves the end to after the inserted text, so a downward search goes on from there.
            // Replacing [4,7) with "xy" sets EndIndex to 6.
            gt.Start.EndIndex = r.StartIndex + e.ReplaceText.Length;
            return FindNextAndSelect(gt, e);
        }

        /// <summary>
        /// Replaces every match in the searched columns of all rows; selects the last replacement
        /// </summary>
        public SearchResult ReplaceAllAndSelectLast(GridTraverser gt, RowCacheIF<int, DataTable, DataRow> cache, SearchEventArgs e)
        {
            Regex rx;
            try
            {
                rx = CreateRegex(e);
            }
            catch (ArgumentException x)
            {
                return Show(gt, new SearchResult() { ReturnState = SearchResultEnum.IllegalExpression, ResultMessage = x.Message });
            }
            SearchResult last = null;
            // Rows are indexed in cache.RowsFiltered and in the grid by the same number, and the
            // searched columns by the same index in both.
            for (int row = 0; row < cache.RowsFiltered.Count; row++)
            {
                foreach (int col in gt.Cols)
                {
                    bool edited = gt.IsEdited(row, col);
                    // The cell in edit mode is read from its editor, so text typed but not yet
                    // committed is included.
                    string txt = edited ? gt.GetText(row, col) : cache.RowsFiltered[row][col]?.ToString() ?? "";
                    MatchCollection ms = rx.Matches(txt);
                    int shift = 0;
                    SearchResult r = null;
                    foreach (Match m in ms)
                    {
                        if (m.Length == 0)
                            continue;
                        // Maps each match into the text after replacement, where shift sums the
                        // length change of the earlier matches. Replacing "a" by "xyz" in "a-a"
                        // gives matches at 0 and 2; the first gives [0,3) and shift 2, and the
                        // second gives [4,7). Only the last one is kept.
                        r = SearchResultFactory.CreateStartStop(m.Index + shift, m.Index + shift + e.ReplaceText.Length);
                        shift += e.ReplaceText.Length - m.Length;
                    }
                    if (r == null)
                        continue;
                    if (edited)
                    {
                        // Replaces from back to front, so each earlier match's offsets stay valid
                        // while later ones change the text.
                        for (int i = ms.Count - 1; i >= 0; i--)
                            if (ms[i].Length > 0)
                                gt.ReplaceInEditor(SearchResultFactory.CreateStartStop(ms[i].Index, ms[i].Index + ms[i].Length), e.ReplaceText);
                    }
                    else
                    {
                        // Empty matches keep their text, as in the skip above.
                        gt.Grid[col, row].Value = rx.Replace(txt, m => m.Length == 0 ? m.Value : e.ReplaceText);
                    }
                    r.Row = row;
                    r.Col = col;
                    r.ReturnState = SearchResultEnum.SuccessReplace;
                    last = r;
                }
            }
            // With no replacement anywhere, a none-found result goes to Show.
            return Show(gt, last ?? SearchResultFactory.CreateNoneFound("", e.SearchDown));
        }
        #endregion

        private SearchResult DocFind(GridTraverser gt, SearchEventArgs e, int startIndex)
        {
            foreach (GridPosition p in gt.Cells(e.SearchDown))
            {
                string txt = gt.GetText(p.Row, p.Col);
                // Only the starting cell uses the given index; every other cell is searched whole,
                // from 0 down or from its end up.
                int index = p.Row == gt.Start.Row && p.Col == gt.Start.Col ? startIndex : (e.SearchDown ? 0 : txt.Length);
                SearchResult r = StringFind(txt, index, e);
                // Any other state, IllegalExpression included, ends the walk at once and is
                // returned with the cell's position.
                if (r.ReturnState == SearchResultEnum.NothingFound)
                    continue;
                r.Row = p.Row;
                r.Col = p.Col;
                return r;
            }
            return SearchResultFactory.CreateNoneFound("", e.SearchDown);
        }

        /// <summary>
        /// Selects a match, or tells why there is none
        /// </summary>
        private SearchResult Show(GridTraverser gt, SearchResult r)
        {
            // Replace results are selected too, so the last replacement is shown in its editor.
            if (r.ReturnState == SearchResultEnum.SuccessFind || r.ReturnState == SearchResultEnum.SuccessReplace)
                gt.Select(r);
            else if (r.ReturnState == SearchResultEnum.IllegalExpression)
                fb.ShowWarning("info.SearchIllegalExpression", r.ResultMessage);
            else
                fb.ShowInfo("info.SearchNothingFound");
            return r;
        }
    } // public abstract class SearchEngineBase : ISearchEngine
}
