/*
 * Search kinds the dialog offers, read through ISearchWin.SearchType.
 */
namespace Telvinia.TE.Components.Search
{
    public enum SearchTypEnum
    {
        Plain, Regex, Wildcard, codepage
    }
}
