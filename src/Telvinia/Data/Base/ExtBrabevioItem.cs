/*
 * Turns each key and text of a dictionary into a BrabevioItem, in the dictionary's enumeration
 * order.
 */
using System.Collections.Generic;
using System.Linq;

namespace Telvinia.Data.Base
{
    public static class ExtBrabevioItem
    {
        public static List<BrabevioItem<T>> getBRABEVIOItems<T>(this Dictionary<T, string> d)
        {
            return d.Select(p => new BrabevioItem<T>(p.Key, p.Value)).ToList();
        }
    }
}
