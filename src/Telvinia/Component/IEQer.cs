using System.Collections.Generic;

namespace Telvinia.Component
{
    /// <summary>A comparer that orders and tells equality with the same rule.</summary>
    public interface IEQer<T> : IComparer<T>, IEqualityComparer<T>
    {
    }
}
