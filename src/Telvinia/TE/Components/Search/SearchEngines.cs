/*
 * Builds one search engine per mode (plain text, regular expression and wildcard), all sharing the
 * given message box, and exposes each through a get-only property set once here.
 */
using Telvinia.Component;

namespace Telvinia.TE.Components.Search
{
    /// <summary>
    /// The engines of the text search modes
    /// </summary>
    public class SearchEngines
    {
        public SearchEngines(TEMessageBoxIF fb)
        {
            plainEngine = new SearchEnginePlain(fb);
            rxEngine = new SearchEngineRegex(fb);
            wcEngine = new SearchEngineWildcard(fb);
        }

        public SearchEnginePlain plainEngine { get; }
        public SearchEngineRegex rxEngine { get; }
        public SearchEngineWildcard wcEngine { get; }
    }
}
