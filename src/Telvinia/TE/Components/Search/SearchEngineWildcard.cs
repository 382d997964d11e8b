using System.Text.RegularExpressions;
using Telvinia.Component;

namespace Telvinia.TE.Components.Search
{
    /// <summary>
    /// Searches with the wildcards * (any characters) and ? (one character)
    /// </summary>
    public class SearchEngineWildcard : SearchEngineBase
    {
        public SearchEngineWildcard(TEMessageBoxIF fb) : base(fb) { }

        protected override string Pattern(SearchEventArgs e)
            => Regex.Escape(e.SearchText).Replace(@"\*", ".*").Replace(@"\?", ".");
    }
}
