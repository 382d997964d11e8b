using System.Collections.Generic;

namespace Telvinia.Data.Base
{
    /// <summary>a dictionary holding a list of values per key</summary>
    public class DicList<K, V> : Dictionary<K, List<V>>
    {
        public void Add(K k, V v)
        {
            if (!TryGetValue(k, out List<V> l)) Add(k, l = new List<V>());
            l.Add(v);
        }
    }
}
