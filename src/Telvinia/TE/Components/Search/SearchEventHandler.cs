namespace Telvinia.TE.Components.Search
{
    /// <summary>
    /// Encapsulates all search specific activities
    /// </summary>
    /// <param name="args">
    /// contains all user settings and 
    /// maybe the search text
    /// </param>
    public delegate void SearchStateEventHandler(object sender, SearchEventArgs args);
}
