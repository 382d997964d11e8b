/*
 * Contract a search dialog meets so callers can read its buttons, its find, replace and column
 * combo boxes, the current texts and options, and the engine that does the search. It also keeps a
 * settable changed flag and raises evSizeChg.
 */
using System;
using System.Windows.Forms;

namespace Telvinia.TE.Components.Search
{
    public interface ISearchWin
    {
        ModusSearch Modus { get; set; }
        Button BtnClose { get; }
        Button BtnFnd { get; }
        Button BtnRep { get; }
        Button BtnRepAll { get; }
        ComboBox BrabevioFind { get; }
        ComboBox BrabevioReplace { get; }
        ComboBox BrabevioColumns { get; }
        Searchsettings Settings { get; set; }
        SearchTypEnum SearchType { get; }
        SearchExtraSettings Opts { get; }
        bool Invert { get; }
        bool Collapsed { get; }
        bool SearchForw { get; }
        string TxtFnd { get; }
        string TxtRep { get; }
        ISearchEngine Engine { get; }

        event Action evSizeChg;
        bool HasTxtFnd { get; }
        bool HasTxtRep { get; }
        bool SearchChanged { get; set; }
    }
}
