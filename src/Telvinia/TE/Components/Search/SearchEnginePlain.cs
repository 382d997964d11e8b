using System.Text.RegularExpressions;
using Telvinia.Component;

namespace Telvinia.TE.Components.Search
{
    /// <summary>
    /// Searches the text as it is
    /// </summary>
    public class SearchEnginePlain : SearchEngineBase
    {
        public SearchEnginePlain(TEMessageBoxIF fb) : base(fb) { }

        protected override string Pattern(SearchEventArgs e) => Regex.Escape(e.SearchText);
    }
}
