/*
 * Declares the contract for a translation memory. It is opened with a progress sink, optionally
 * for one culture pair. It is read back as raw texts or text pairs and filled through entry
 * creation, updates or TMX import. It can be searched for similar translations. Change events
 * notify listeners, and LockChanges is a settable switch.
 */
using System;
using System.Collections.Generic;
using Telvinia.Component;

namespace Telvinia.Data.Base
{
    public interface TranslationMemoryIF : IDisposable
    {
        event EventHandler DataChanged;
        event DataSourceWarningHandler DataSourceWarning;
        event TMDataChangedEventHandler DataChangedEx;
        void RemoveEntry(Guid uid);
        TMRawCacheIF LoadedTM { get; }

        /// <summary>
        /// Both readers take a culture pair and a flag that limits results to that culture.
        /// </summary>
        List<string> toRawTxts(PrgSinkIF ps, CulPair cp, bool useCulOnly);
        List<TxtPair> toRawTxtPairs(PrgSinkIF ps, CulPair cp, bool useCulOnly);

        void Open(PrgSinkIF ps);
        void Open2(PrgSinkIF ps, CulPair cp);

        string Name { get; }

        bool LockChanges { get; set; }
        void UpdateEntry(TxtPair tp, TEContentType ct, CulPair cp, string n);
        DictionaryType Type { get; }

        void PrepareTranslationMemory(Cul src);

        /// <summary>
        /// Entries are created in bulk for a project from content-type and text-pair items, and an
        /// int is returned.
        /// </summary>
        int CreateEntries(PrgSinkIF ps, string prj, CulPair cp2, List<KeyValuePair<TEContentType, TxtPair>> doc);
        Cul LoadMainCul { get; }
        CulPair cp { get; }

        /// <summary>
        /// Temporary entries are tracked per file name, and HasTemporaryEntries can be queried
        /// before converting them.
        /// </summary>
        void ConvertTemporaryEntries(PrgSinkIF ps, string fn);
        bool HasTemporaryEntries(string fn);

        void ImportTmx(PrgSinkIF ps, TmxBody tmx);
        TmxBody ExportTmx();

        /// <summary>
        /// The search is scoped by content type, culture pair, a culture-only flag and a project
        /// name.
        /// </summary>
        List<SimTrnTM> GetSimilarTranslations(PrgSinkIF ps, string text, TEContentType ct, CulPair cp2, bool Culonly, string prj);
        void Reload(PrgSinkIF ps, bool useChkCul);
    }
}
