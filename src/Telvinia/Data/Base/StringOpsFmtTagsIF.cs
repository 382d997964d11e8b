/*
 * Defines a tag contract: Clear returns a string for a string, and All and Duplicates return
 * string arrays.
 */
namespace Telvinia.Data.Base
{
    public interface StringOpsFmtTagsIF
    {
        string Clear(string s);
        string[] All { get;}
        string[] Duplicates { get;}
    }
}
