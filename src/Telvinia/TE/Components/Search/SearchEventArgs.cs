/*
 * Carries one search request from the dialog to an ISearchEngine: the action, the texts,
 * direction, inversion, target columns, option flags and the grid position to start from. Action,
 * direction, inversion, columns and ResetStart are fixed once built; engine, settings, texts,
 * options and start stay settable, so the args can be built early and filled in later.
 */
namespace Telvinia.TE.Components.Search
{
    public class SearchEventArgs
    {
        private SearchEventArgs() { }

        public SearchEventArgs(ISearchEngine engine, SearchAction action, Searchsettings settings,
            string searchText, string replaceText, bool invert, bool searchDown, int[] colIndices, SearchExtraSettings options,
            GridPosition searchStart, bool resetStart)
        {
            Engine = engine;
            Action = action;
            Settings = settings;
            SearchText = searchText;
            ReplaceText = replaceText;
            Invert = invert;
            SearchDown = searchDown;
            ColIndices = colIndices;
            Options = options;
            SearchStart = searchStart;
            ResetStart = resetStart;
        }
        /// <summary>
        /// Short form for building args before the engine, settings, texts and start position are
        /// known; those stay null until set through their setters.
        /// </summary>
        public SearchEventArgs(SearchAction action, bool invert, bool searchDown, int[] colIndices,
            SearchExtraSettings options, bool resetStart)
        {
            Action = action;
            Invert = invert;
            SearchDown = searchDown;
            ColIndices = colIndices;
            Options = options;
            ResetStart = resetStart;
        }

        #region properties
        public ISearchEngine Engine { get; set; }
        public SearchAction Action { get; private set; }
        public Searchsettings Settings { get; set; }
        public string SearchText { get; set; }
        public string ReplaceText { get; set; }
        public bool Invert { get; private set; }
        public bool SearchDown { get; private set; }
        public int[] ColIndices { get; private set; }
        public SearchExtraSettings Options { get; set; }
        /// <summary>
        /// These three read straight through Options, so Options must be non-null before they are
        /// read, or a NullReferenceException follows.
        /// </summary>
        public bool MatchCase {  get { return Options.matchCase; } }
        public bool MatchWord {  get { return Options.wholeWord; } }
        public bool MatchCell {  get { return Options.wholeCell; } }
        public GridPosition SearchStart { get; set; }
        public bool ResetStart { get; }
        #endregion
        /// <summary>
        /// Shallow copy: the clone shares the same ColIndices array and the same Options and
        /// Settings objects as the original.
        /// </summary>
        public virtual SearchEventArgs Clone()
        {
            return new SearchEventArgs(Engine, Action, Settings, SearchText, ReplaceText, Invert, SearchDown,
                ColIndices, Options, SearchStart, ResetStart);
        }
    } // public class SearchEventArgs 



}
