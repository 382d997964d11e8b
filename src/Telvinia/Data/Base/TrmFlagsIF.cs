/*
 * Declares read-only facts about a term's text: word count, character classes and two hashes.
 */
namespace Telvinia.Data.Base
{
    public interface TrmFlagsIF
    {
        int WordCount { get; }
        bool hasLetter { get; }
        bool hasNumbers { get; }
        bool hasWS { get; }
        bool hasSpecial { get; }

        int Hash { get; }
        int Hash2 { get; }
    }
}
