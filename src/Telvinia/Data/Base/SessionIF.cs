/*
 * Defines session state. SessionIF1 holds user-level state: settings, the master database,
 * username and password, task rights and the current task. SessionIF adds the open DSIF, the
 * project, row caches, the translation memory, terminologies, the current terminology and a
 * CulPair. Set takes a DSIF and an optional ProjectIF, and a parameterless Set also exists. The
 * file also declares a sort order, a delegate for TM change events, and their actions.
 */
namespace Telvinia.Data.Base
{
    public interface SessionIF : SessionIF1
    {
        SpellDicManager SpellDicManager { get; set; }
        DataRowCacheTrn CacheTrn { get; set; }
        CacheExtendTrm CacheTrnTrmMarkAsync { get; }
        DataRowCacheTM CacheTM { get; set; }
        TranslationMemoryIF TM { get; set; }
        /// <summary>
        /// hasTM and hasDS are read-only flags that sit next to TM and DS.
        /// </summary>
        bool hasTM { get; }
        DSIF DS { get; }
        ProjectIF Prj { get; }
        void Set(DSIF ds, ProjectIF p = null);
        void Set();
        bool hasDS { get; }
        TermiCollIF Terminologies { get; set; }
        TerminologyIF CurTrm { get; }
        CulPair Culs { get; }
    }
    public interface SessionIF1
    {
        TEUserSettingsIF UserSettings { get; set; }
        TEMasterDBIF TEMaster { get; set; }
        bool hasTEM { get; }
        string Username { get; }
        string PasswordPlain { get; }
        TaskRights TaskRights { get; set; }
        Task CurrentTask { get; set; }
    }

    /// <summary>
    /// First has the same value as Ascending, which is 1, so the two cannot be told apart at
    /// runtime.
    /// </summary>
    public enum SortOrderEnum { None=0,Ascending=1,Descending=2,First=Ascending, }
    
    public delegate void TMDataChangedEventHandler(object sender, TMDataChangedEventArgs e);

    public enum TMDataChangeActions
    {
        Removal,
        Addition,
        Modification,
    }
}
