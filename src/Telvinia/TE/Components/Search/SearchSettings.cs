/*
 * Holds the search dialog's settings: the current find and replace texts, direction, column,
 * search type, options and inversion. SearchExtraSettings bundles the match flags, which are fixed
 * once built, and SearchMethod names the plain, wildcard and regex search kinds.
 */
using System.Windows.Forms;

namespace Telvinia.TE.Components.Search
{

    /// <summary>
    /// contians all parameters concern the if the search
    /// </summary>
    public class Searchsettings
    {
        public string CurrentSearchText { get; set; }
        public string CurrentReplaceText { get; set; }
        public bool SearchForw { get; set; }
        public DataGridViewColumn Column { get; set; }
        public SearchTypEnum SearchType { get; set; }
        public SearchExtraSettings Options { get; set; }
        public bool Collapsed { get; set; }
        public bool Invert { get; set; }
    }
    public enum SearchMethod
    {
        Flat, //default
        Wildcard,
        Regex
    }

    public class SearchExtraSettings
    {
        /// <summary>
        /// With no arguments every flag is false: case-insensitive, no whole-cell or whole-word
        /// matching, forward.
        /// </summary>
        public SearchExtraSettings() : this(false, false, false, false)
        { }
        public SearchExtraSettings(bool matchCase, bool wholeCell, bool wholeWord, bool backward)
        {
            this.matchCase = matchCase;
            this.wholeCell = wholeCell;
            this.wholeWord = wholeWord; 
            this.backward = backward;
        }
        /// <summary>
        /// Get-only, so changing a flag means building a new instance.
        /// </summary>
        public bool matchCase { get; } 
        public bool wholeCell { get; }
        public bool wholeWord { get; }
        public bool backward { get; }
    }

}
