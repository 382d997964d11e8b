using Telvinia.Component;

namespace Telvinia.TE.Components.Search
{
    /// <summary>
    /// Searches with the text as regular expression
    /// </summary>
    public class SearchEngineRegex : SearchEngineBase
    {
        public SearchEngineRegex(TEMessageBoxIF fb) : base(fb) { }

        protected override string Pattern(SearchEventArgs e) => e.SearchText;
    }
}
