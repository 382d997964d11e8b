using System;

namespace Telvinia.Component
{
    /// <summary>Ordered and equatable with the same rule (the item side of IEQer).</summary>
    public interface IEQbl<T> : IComparable<T>, IEquatable<T>
    {
    }
}
