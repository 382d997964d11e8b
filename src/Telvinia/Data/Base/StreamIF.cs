/*
 * Defines a disposable set of named System.IO.Stream objects held in a dictionary, along with a
 * list of their Keys.
 */
using System;
using System.Collections.Generic;
namespace Telvinia.Data.Base
{
    public interface StreamIF : IDisposable
    {
        Dictionary<string, System.IO.Stream> stream { get; }
        List<string> Keys { get; }
    }
}
