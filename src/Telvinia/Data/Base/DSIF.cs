/*
 * Defines the base contract for data sources, which DSDBIF and DSFileIF both extend. It offers a
 * DataTable of rows and capability flags. It offers effective source and target Cul values, and
 * Open and Close. It offers font and length information, an undo history in HistIF, and cell
 * locking. It offers several ways to export and import translations. Three events report source
 * changes, data changes and warnings. Text changes are announced separately through evTxtChg.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Telvinia.Component;
using Telvinia.Resources;

namespace Telvinia.Data.Base
{
    public interface DSIF : IDisposable
    {
        DataTable Tbl { get; }

        ValidateUserResult ValidateUser(String un, String pw);
        ApplicationType ApplicationType { get; }
        FileType FileType { get; }
        /// <summary>
        /// These capability flags are read-only, so a caller can only ask what the source supports
        /// and cannot switch a feature on.
        /// </summary>
        bool CanImport { get; }
        bool CanExport { get; }
        bool CanSave { get; }
        bool CanSaveAs { get; }
        bool SupportsWinCCTags { get; }
        bool SupportsContextInformation { get; }
        bool CanAddNewRecords { get; }
        String Filename { get; }
        String Shortname { get; }
        bool HasLengthInfo { get; }
        bool IsReadOnly { get; }

        /// <summary>
        /// EffSrcCul and EffTgtCul hold the effective pair one value at a time; EffCuls returns the
        /// same pair as a single CulPair.
        /// </summary>
        Cul EffSrcCul { get; }
        Cul EffTgtCul { get; }

        CulPair EffCuls { get; }
        CulEntryColl CulCol { get; }
        void Close();
        /// <summary>
        /// Open takes a PrgSinkIF and returns a bool; Close takes no arguments and returns nothing.
        /// </summary>
        bool Open(PrgSinkIF ps);
        bool HasFontInfo { get; }
        FontInfoColl FontInfo { get; }
        LengthInfoColl LengthInfos { get; }
        LengthInfo GetLengthInfo(string lenref);
        List<ImportedFileInfo> ImportedFiles { get; }
        CtxInfoAbs GetContextInformation();
        IniObject IniObject { get; }
        HistIF History { get; }
        /// <summary>
        /// SuspendColumnChanged is settable and sits next to HasChanged, which is read-only.
        /// </summary>
        bool SuspendColumnChanged { get; set; }
        bool HasChanged { get; }
        ValueValidationType IsValidValue(string col, object val);
        /// <summary>
        /// A cell is identified by a table name, a row id, a column and a Cul string. LockCell
        /// returns a bool, while UnlockCell returns nothing.
        /// </summary>
        void UnlockCell(string tbl, object id, string col, string cul);
        bool LockCell(string tbl, object id, string col, string cul);
        /// <summary>
        /// CopyFonts works from a CulPair; SetFonts takes an explicit map from CultureEntry to
        /// FontSimpleEx. Both offer an optional backup in a BackupFileFormat.
        /// </summary>
        void CopyFonts(CulPair cp, bool backup, BackupFileFormat format, PrgSinkIF ps);
        void SetFonts(Dictionary<CultureEntry, FontSimpleEx> fonts, bool backup, BackupFileFormat format, PrgSinkIF ps);
        int GetTermCount(string t);
        int GetTextCount(PrgSinkIF ps);
        /// <summary>
        /// The overload with no arguments and the overload with a Cul argument both return string
        /// arrays.
        /// </summary>
        string[] GetStatisticsText();
        string [] GetStatisticsText(Cul c);
        Dictionary<String, DictionaryType> GetTrmList();
        List<SimTrnDS> GetTranslationsMatchingTerm(PrgSinkIF ps, string src, CulPair cp);
        event EventHandler DataSourceChanged;
        event DataChangedHandler DataChanged;
        event DataSourceWarningHandler DataSourceWarning;
        /// <summary>
        /// One overload takes a message, an int uid and a text. The other takes a text id plus
        /// params arguments.
        /// </summary>
        void OnDataSourceWarning(string msg, int uid, string txt);
        void OnDataSourceWarning(string textid, params object[] args);
        DataTable GetTranslations(PrgSinkIF ps);
        ColDefGrp GetTranslationColumns();
        void RemoveTranslation(object id);
        /// <summary>
        /// CreateTranslation returns a DataRow, AddTranslation takes a DataRow, and
        /// RemoveTranslation takes an id object.
        /// </summary>
        DataRow CreateTranslation();
        void AddTranslation(DataRow row);
        /// <summary>
        /// These three methods return raw texts in different shapes: TxtPair pairs, lists of split
        /// strings, and flat strings.
        /// </summary>
        List<TxtPair> toRawTxtPairs(PrgSinkIF ps);
        List<List<string>> toRawTxtsSplit(PrgSinkIF ps);
        List<string> toRawTxts(PrgSinkIF ps);
        /// <summary>
        /// The method returns an int. It takes a translation memory, the rows to import, a
        /// TMRawCacheIF and an overwrite flag. It also takes the target Cul list in use and an
        /// updTM flag.
        /// </summary>
        int ImportTranslations(TranslationMemoryIF tm, PrgSinkIF ps, List<DataRow> rows, TMRawCacheIF tmc, bool overwrite, List<Cul> usedTgts, bool updTM);
        void ImportData(PrgSinkIF ps, DataTable tbl, Cul src, Cul tgt);
        /// <summary>
        /// Each raw TxtPair here is keyed by its TEContentType.
        /// </summary>
        List<KeyValuePair<TEContentType, TxtPair>> getRawTxts(PrgSinkIF ps);
        event Action<TEContentType, TxtPair, CulPair, string> evTxtChg;
    }
}
