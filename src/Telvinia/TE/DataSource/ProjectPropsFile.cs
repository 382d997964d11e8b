using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource
{
    /// <summary>
    /// The project of a file data source: a file keeps no connections to translation memories or terminologies,
    /// the session holds them while the file is open.
    /// </summary>
    public class ProjectPropsFile : ProjectPropsBase
    {
        public override bool CanConTrm => false;

        public override bool AddTerminologyConnection(TerminologyIF terminology) => false;

        public override bool RemoveTerminologyConnection(string name, DictionaryType type) => false;

        public override void AddTranslationMemoryConnection(TranslationMemoryIF tm) { }

        public override void RemoveTranslationMemoryConnection(TranslationMemoryIF tm) { }

        public override TranslationMemoryIF GetConnectedTranslationMemory() => null;

        public override TermiCollIF GetConnectedTerminologies() => new TermiColl();
    }
}
