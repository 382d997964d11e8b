/*
 * Dialog button actions, and the two modes: search or replace.
 */
namespace Telvinia.TE.Components.Search
{
    public enum SearchAction
    {
        Close,
        Find,
        Replace,
        ReplaceAll
    }
    public enum ModusSearch
    {
        Search,
        Replace
    }
}
