/*
 * Declares a callback that builds a string from a string and a word entry.
 */
namespace Telvinia.Str
{
    public delegate string buildString(string s, WordEntryEx e);
}
