using System.Data;
using Telvinia.Data.Base;

namespace Telvinia.TE.Components.Search
{
    /// <summary>
    /// Search algorithms applied to document returning <see cref="SearchResult"/>
    /// </summary>
    public interface ISearchEngine
    {
        /// <summary>
        /// Stringwise searching within <paramref name="txt"/>
        /// starting at <paramref name="index"/>
        /// </summary>
        /// <param name="txt">text to be searched in</param>
        /// <param name="index">beginn of search</param>
        /// <param name="e">search attributes</param>
        /// <returns>the result of the search process</returns>
        SearchResult StringFind(string txt, int index, SearchEventArgs e);

        SearchResult DocFindFromPositionStart(GridTraverser gt, SearchEventArgs e); 
        SearchResult DocFindFromPositionEnd(GridTraverser gt, SearchEventArgs e);

        /// <summary>
        /// Combined Searching and Marking
        /// </summary>
        /// <param name="gt">origin of search</param>
        /// <param name="e">sarch parameters general</param>
        /// <returns>the result of the search process</returns>
        SearchResult FindNextAndSelect(GridTraverser gt, SearchEventArgs e);

        /// <summary>
        /// Combined Searching, Marking  and replacing
        /// </summary>
        /// <param name="gt">origin of search</param>
        /// <param name="e">sarch parameters general</param>
        /// <returns>the result of the search process</returns>
        SearchResult ReplaceAndSelectNext(GridTraverser gt, SearchEventArgs e);


        /// <summary>
        /// so long as matches are found
        /// </summary>
        /// <param name="gt">origin of search</param>
        /// <param name="cache">row cache of the document</param>
        /// <param name="e">sarch parameters general</param>
        /// <returns>the result of the search process</returns>
        SearchResult ReplaceAllAndSelectLast(GridTraverser gt, RowCacheIF<int, DataTable, DataRow> cache, SearchEventArgs e);
    } // public interface ISearchEngine
}
