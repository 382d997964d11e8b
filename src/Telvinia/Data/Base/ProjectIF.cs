namespace Telvinia.Data.Base
{
    /// <summary>
    /// Defines a project that can attach and detach terminologies and a translation memory. It
    /// returns what is currently connected. CanConTrm is a read-only flag.
    /// </summary>
    public interface ProjectIF
    {
        bool CanConTrm { get; }

        TermiCollIF GetConnectedTerminologies();
        TranslationMemoryIF GetConnectedTranslationMemory();

        /// <summary>
        /// The terminology methods return a bool, while the translation memory methods return void.
        /// </summary>
        bool AddTerminologyConnection(TerminologyIF t);
        bool RemoveTerminologyConnection(TerminologyIF t);
        /// <summary>
        /// This overload picks the terminology by its full name and DictionaryType instead of by
        /// object.
        /// </summary>
        bool RemoveTerminologyConnection(string fullname, DictionaryType dt);
        void RemoveTranslationMemoryConnection(TranslationMemoryIF tm);
        void AddTranslationMemoryConnection(TranslationMemoryIF tm);
    }
}
