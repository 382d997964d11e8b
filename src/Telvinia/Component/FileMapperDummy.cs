/*
 * Identity mapper; the list overload returns the same list instance, and invert gives this object,
 * since the identity is its own inverse.
 */
using System.Collections.Generic;

namespace Telvinia.Component
{
    /// <summary>Leaves every file name as it is.</summary>
    public class FileMapperDummy : FileMapperIF
    {
        public static readonly FileMapperDummy I = new FileMapperDummy();

        public string map(string s) => s;

        public List<string> map(List<string> s) => s;

        public FileMapperIF invert() => this;
    }
}
