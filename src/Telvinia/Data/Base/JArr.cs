/*
 * JSON array of values; getStrDic2 maps each element, cast to JObj, to one dictionary entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telvinia.Data.Base
{
    public class JArr : J
    {
        public List<J> list { get; private set; }
        public JArr(List<J> list) { this.list = list; }

        public Dictionary<string, T> getStrDic2<T>(Func<JObj, (string, T)> f) =>
            list.Select(p => f(p as JObj)).ToDictionary(p => p.Item1, p => p.Item2);
    }
}
