/*
 * Builds SearchResult values for each stage of a search: the start of a cell, the end state when
 * nothing more is found, and a hit. All indices are character offsets into the cell text.
 * Direction picks the side: a downward search starts at offset 0, and an upward one starts at
 * txt.Length. InvertResult mirrors a result across the text length, turning a position found by
 * counting from the end back into one counted from the start.
 */
namespace Telvinia.TE.Components.Search
{
    /// <summary>
    ///  Provides SearchResult objects needed for different circumstances of search
    /// </summary>
    public static class SearchResultFactory
    {
        /// <summary>
        /// Upward search puts the caret at the text end, so for "abc" both indices become 3.
        /// Downward search puts both at 0. ReturnState stays None, so no match is implied.
        /// </summary>
        public static SearchResult CreateFresh(string txt, bool searchDown, int col, int row)
        {   // first cell (by use of col and row), here search start position shall be set
            if (!searchDown)
                return FromEnd(txt, col, row);
            return FromBegin(txt, col, row);
        }
        public static SearchResult CreateFresh(string txt, bool searchDown)
        {   // first cell ( col, row == 0), start position shall be set
            return CreateFresh(txt, searchDown, 0, 0);
        }

        /// <summary>
        ///  This is returned if the complete search procedure is finished: begin or end reached
        /// </summary>
        public static SearchResult CreateNoneFound(string txt, bool searchDown)
        {
            // Upward search ends at offset 0 and downward search at txt.Length. In both cases
            // ReturnState is NothingFound, so callers can tell it apart from a fresh start.
            if (!searchDown)
                return CreateBeginReached(txt);
            return CreateEndReached(txt);
        }
        public static SearchResult FromBegin(string txt)
        {
            return FromBegin(txt, 0, 0);
        }
        public static SearchResult FromBegin(string txt, int col, int row)
        {
            return new SearchResult()
            {
                StartIndex = 0,
                EndIndex = 0,
                Col = col,
                Row = row,
                PosState = CellPosEnum.Start,
                ReturnState = SearchResultEnum.None
            };
        }
        public static SearchResult FromEnd(string txt, int col, int row)
        {
            return new SearchResult()
            {
                StartIndex = txt.Length,
                EndIndex = txt.Length,
                Col = col,
                Row = row,
                PosState = CellPosEnum.Start,
                ReturnState = SearchResultEnum.None
            };
        }
        public static SearchResult FromEnd(string txt)
        {
            return FromEnd(txt, 0, 0);
        }

        /// <summary>
        /// Row and Col are not set here; only the offset, PosState End and NothingFound are filled
        /// in.
        /// </summary>
        public static SearchResult CreateEndReached(string txt)
        {
            return new SearchResult()
            {
                StartIndex = txt.Length,
                EndIndex = txt.Length,
                PosState = CellPosEnum.End,
                ReturnState = SearchResultEnum.NothingFound
            };
        }
        public static SearchResult CreateBeginReached(string txt)
        {
            return new SearchResult()
            {
                StartIndex = 0,
                EndIndex = 0,
                PosState = CellPosEnum.End,
                ReturnState = SearchResultEnum.NothingFound
            };
        }
        public static SearchResult CreateInverted(SearchResult s, string txt)
        {
            return InvertResult(s, txt);
        }
        public static SearchResult CreateStartLength(int begin, int end)
            => new SearchResult()
            {
                StartIndex = begin,
                EndIndex = end,
                PosState = CellPosEnum.Between,
                ReturnState = SearchResultEnum.SuccessFind
            };
        public static SearchResult CreateStartStop(int begin, int end)
            => new SearchResult()
            {
                StartIndex = begin,
                EndIndex = end,
                PosState = CellPosEnum.Between,
                ReturnState = SearchResultEnum.SuccessFind
            };
        /// <summary>
        /// EndIndex is one past the last matched character: begin 4 with pattern "ab" gives 4 to 6.
        /// </summary>
        public static SearchResult Create(int begin, string pattern)
            => new SearchResult()
            {
                StartIndex = begin,
                EndIndex = begin + pattern.Length,
                PosState = CellPosEnum.Between,
                ReturnState = SearchResultEnum.SuccessFind
            };
        /// <summary>
        /// Only the Start and End edge states swap when a position is mirrored. Between, None and
        /// NOTSET keep their meaning.
        /// </summary>
        private static CellPosEnum invertSearchState(CellPosEnum ep)
        {
            switch (ep)
            {
                case CellPosEnum.Between:
                    return CellPosEnum.Between;
                case CellPosEnum.None:
                    return CellPosEnum.None;
                case CellPosEnum.NOTSET:
                    return CellPosEnum.NOTSET;
                case CellPosEnum.End:
                    return CellPosEnum.Start;
                case CellPosEnum.Start:
                    return CellPosEnum.End;
                default:
                    return CellPosEnum.NOTSET;
            }
        }
        /// <summary>
        /// Maps an offset counted from the end to one counted from the start: in a 5-character
        /// text, index 1 becomes 4.
        /// </summary>
        private static int invertIndex(int index, string s) => s.Length - index;
        /// <summary>
        /// Start and End swap while being mirrored so that StartIndex stays at or below EndIndex.
        /// For example, 1..3 in "hello" becomes 2..4. Row, Col and ReturnState are copied, but
        /// Groups and ResultMessage are not.
        /// </summary>
        private static SearchResult InvertResult(SearchResult result, string txt)
            => new SearchResult()
            {
                PosState = invertSearchState(result.PosState),
                EndIndex = invertIndex(result.StartIndex, txt),
                StartIndex = invertIndex(result.EndIndex, txt),

                Col = result.Col,
                Row = result.Row,
                ReturnState = result.ReturnState
            };

    } // public static class SearchResultFactory
}
