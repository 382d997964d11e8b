/*
 * Declares the contract for one terminology store. It is opened and reloaded with a progress sink
 * and reports warnings through an event. Terms and relations are added, updated and deleted
 * through it. Its active cultures are switched, and data is imported from several sources. The
 * UpdateDataHandler delegate carries an id, a column name and a new value.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;
using Telvinia.Data.Base;
using Telvinia.Component;

namespace Telvinia.Data.Base
{
    /// <summary>
    /// The callback receives a numeric id, a column name and the value written to that column.
    /// </summary>
    public delegate void UpdateDataHandler(int hid, string col, object val);

    public interface TerminologyIF
    {
        event DataSourceWarningHandler DataSourceWarning;
        bool Open(PrgSinkIF ps);
        bool HasChanged { get; }
        void Clear();
        void Reload(bool useChkCul, PrgSinkIF ps);

        DictionaryType Type { get; }
        string NameFull { get; }
        string NameShrt { get; }
        string Username { get; }

        void DelRel(RelIF rel);
        void DelRel(Guid rid);
        void DelRels(List<Guid> rids);
        /// <summary>
        /// Relations can be created empty or from a uid and a comment, and can be deleted one at a
        /// time, by id, or as a list of ids.
        /// </summary>
        RelIF AddRel(Guid uid, string com);
        RelIF AddRel();

        void DelTrm(TrmIF term);
        TrmIF AddTrm(TrmIF term);
        TrmIF AddTrm(string txt, Cul cul);
        TrmIF AddTrm(string txt, Cul cul, RelIF rel);
        /// <summary>
        /// The longest overloads set every field at once, and one of them also attaches the new
        /// term to an existing relation.
        /// </summary>
        TrmIF AddTrm(TermType type, string text, Cul cul, string cat, PartOfSpeech pos, string com, int prio);
        TrmIF AddTrm(TermType type, string text, Cul cul, string cat, PartOfSpeech pos, string com, int prio, RelIF rel);
        void UpdTrm(Guid rid, Guid uid, TrmDataEx trm);
        void UpdTrm(TrmIF term);

        /// <summary>
        /// The second overload passes explicit source and target culture lists in addition to the
        /// culture pair.
        /// </summary>
        bool SwitchCul(CulPair dsCul, bool useCulOnly, PrgSinkIF ps);
        bool SwitchCul(CulPair dsCul,
            List<Cul> ss, List<Cul> ts, bool useCulOnly, PrgSinkIF ps);
        int GetTranslatedTermCount();

        /// <summary>
        /// VersionLatest and VersionCurrent are exposed separately, so a caller can compare them.
        /// </summary>
        int VersionLatest { get; }
        int VersionCurrent { get; }

        TCIF TC { get; }

        /// <summary>
        /// Translations come either as plain strings or as a DataTable, and terms come from TBX,
        /// another TCIF, an XmlNode or spreadsheet rows.
        /// </summary>
        void ImportTrn(PrgSinkIF ps, List<string> trns, bool belnerenLow, bool remDupl, bool split);
        void ImportTrn(PrgSinkIF ps, DataTable dataTable, bool casesensitive);
        void ImportTrm(PrgSinkIF ps, TBXbody import, DateTime exportdate, ImportModes importmod);
        void ImportTrm(PrgSinkIF ps, TCIF import, DateTime exportdate, ImportModes importmode);
        void ImportTrm(PrgSinkIF ps, XmlNode import, ImportModes importmode);
        void ImportTrm(PrgSinkIF ps, List<TermRawXlsRow> import);

    TermiCuls Culs { get; }
}
}
