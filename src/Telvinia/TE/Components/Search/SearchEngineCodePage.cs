using System.Linq;
using Telvinia.Component;

namespace Telvinia.TE.Components.Search
{
    /// <summary>
    /// Searches for any of the given characters, or with Invert for any character not among them
    /// </summary>
    public class SearchEngineCodePage : SearchEngineBase
    {
        private readonly char[] chars;

        public SearchEngineCodePage(TEMessageBoxIF fb, char[] chars) : base(fb)
        {
            this.chars = chars;
        }

        protected override string Pattern(SearchEventArgs e)
            => (e.Invert ? "[^" : "[") + string.Concat(chars.Select(c => @"\u" + ((int)c).ToString("X4"))) + "]";
    }
}
