using System;
using System.Collections.Generic;

namespace Telvinia.TE.Components.Search
{
    /// <summary>
    ///  Status of string position concerning the search end
    /// </summary>
    public enum CellPosEnum
    {   // defines the return type of a search method 
        NOTSET,
        None,    // no text in this cell
        End,     // is on the far end of the text for this cell
        Start,   // no non-blank character passed up to here
        Between, // between two characters
    }
    public enum SearchResultEnum
    {
        // the order of these enums is import for the sort of the search results in the search result window!
        NOTSET = 0,  // inital state            2023-12-02: only here to avoid "defining magic number = 0"
        None, // initial, no message
        UnknownError = 2,     // Err
        IllegalExpression = 3,     // Err
        NothingFound = 4,
        Warning,
        BeginReached,
        SuccessFind,          // OK
        SuccessReplace,       // OK
    }
    public class SearchResult : GridPosition, IComparable, ICloneable
    {
        public SearchResult() : base() { }

        #region props
        public List<SearchResult> Groups { get; protected internal set; }
        public SearchResultEnum ReturnState { get; protected internal set; }
        public CellPosEnum PosState { get; protected internal set; }
        public string ResultMessage { get; protected internal set; }
        #endregion

        #region creators

        public static SearchResult CreateAsEnd(string s, SearchResultEnum retState)
            => new SearchResult() { StartIndex = s.Length, EndIndex = s.Length, PosState = CellPosEnum.End, ReturnState = retState };
        public static SearchResult CreateAsEnd(int pos, SearchResultEnum retState)
            => new SearchResult() { StartIndex = pos, EndIndex = pos, PosState = CellPosEnum.End, ReturnState = retState };
        #endregion
        #region methods

        /// <summary>
        ///  Moves contents of this position to a new place
        /// </summary>
        public void Translate(int vector)
        {
            this.StartIndex += vector;
            this.EndIndex += vector;
        }
        public override string ToString()
            => $"{ReturnState, 10} @({Row, 3}, {Col, 2}) ({StartIndex, 2} - {EndIndex, 2}) is {PosState} :\"{ResultMessage}\"";
        public override bool Equals(object obj)
        {
            if (!(obj is SearchResult))
                return false;
            return this.CompareTo(obj) == 0;
        }
        public int CompareTo(object obj) // IComparable
        {
            if (!(obj is SearchResult c))
                throw new Exception();
            if (c.Row != this.Row)
                return this.Row - c.Row;
            if (c.Col != this.Col)
                return this.Col - c.Col;
            if (c.StartIndex != this.StartIndex)
                return this.StartIndex - c.StartIndex;
            if (c.EndIndex != this.EndIndex)
                return this.EndIndex - c.EndIndex;
            return 0;
        }
        public object Clone() => new SearchResult()
        {
            StartIndex = this.StartIndex,
            EndIndex = this.EndIndex,
            Row = this.Row,
            Col = this.Col,
            Groups = this.Groups,
            ResultMessage = this.ResultMessage,
            PosState = this.PosState,
            ReturnState = this.ReturnState
        };
        #endregion
        public static readonly SearchResult Empty = new SearchResult() { StartIndex = -1, EndIndex = -1, Col = -1, Row = -1, PosState = CellPosEnum.None, ResultMessage = "<None set>", ReturnState = SearchResultEnum.None, Groups = new List<SearchResult>() };

    } // public class SearchResult : GridPosition, IComparable, ICloneable
}
