using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource {
    /// <summary>
    /// What the open data source (null when none is open) and the rights of the session allow, for the menu states.
    /// </summary>
    public class DSSignature {
        public DSSignature(SessionIF s, DSIF ds) {
            Taskrigths = s.TaskRights;
            Exists = ds != null;
            IsDB = ds is DSDBIF;
            IsPGSQL_or_IsDCCXML = Exists && (ds.ApplicationType == ApplicationType.PostGreSQL || ds.ApplicationType == ApplicationType.LText_Xml);
            CanWCCTag = Exists && ds.SupportsWinCCTags;
            CanTransRead = Exists && Taskrigths.CanReadTranslation;
            CanTransWrite = Exists && Taskrigths.CanWriteTranslation;
            CanTermRead = Taskrigths.CanReadTerminology;
            CanTMRead = Taskrigths.CanReadTranslationMemory;
            HasTerm = s.Terminologies != null && s.Terminologies.hasAnyTermi;
            HasTM = s.TM != null;
            FontMenusVisible = Exists && (ds.HasFontInfo || ds is DataSourceBase b && b.CanChangeFonts);
        }

        public TaskRights Taskrigths { get; }
        public bool Exists { get; }
        public bool IsDB { get; }
        public bool IsPGSQL_or_IsDCCXML { get; }
        public bool CanWCCTag { get; }
        public bool CanTransRead { get; }
        public bool CanTransWrite { get; }
        public bool CanTermRead { get; }
        public bool CanTMRead { get; }
        public bool HasTerm { get; }
        public bool HasTM { get; }
        public bool HasSpellcheck { get; set; }
        /// <summary>the font menus are shown (the data source has fonts or can change them)</summary>
        public bool FontMenusVisible { get; }
    }
}
