/*
 * Contract for a spell checker with a user word list, implemented by SpellCheck and used by the
 * ExSpellCheck extensions.
 */
using System;
using System.Collections.Generic;

namespace Telvinia.Data.SpellCheck
{
    public interface SpellCheckIF
    {
        bool Check(string s);

        List<string> Suggest(string s);

        void Ignore(string s);

        void Add(string s);

        event Action WordAdded;

        event Action WordIgnored;

        void SaveOwn(string s);

        void LoadOwn(string s);

        bool HasChanged { get; }
    }
}
