/*
 * Renames at most one file name, fr to to, and leaves every other name unchanged; the list form
 * maps each entry into a new list.
 */
using System.Collections.Generic;
using System.Linq;

namespace Telvinia.Component
{
    /// <summary>Maps one file name to another; every other name stays as it is.</summary>
    public class FileMapperSingle : FileMapperIF
    {
        protected readonly string fr;
        protected readonly string to;

        public FileMapperSingle(string fr, string to)
        {
            this.fr = fr;
            this.to = to;
        }

        public virtual string map(string s)
        {
            // The comparison is ordinal and case-sensitive, so "A.txt" does not match "a.txt".
            return s == fr ? to : s;
        }

        public virtual List<string> map(List<string> s)
        {
            return s.Select(p => map(p)).ToList();
        }

        public virtual FileMapperIF invert()
        {
            // Swaps the pair, so map followed by invert().map gives fr back for fr.
            return new FileMapperSingle(to, fr);
        }
    }
}
