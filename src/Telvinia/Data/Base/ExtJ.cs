/*
 * Static shortcuts for reading typed values out of a JObj and mapping the elements of a JArr. When
 * a property is missing, the getters either throw ExcJSONDoc or return a given substitute.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telvinia.Data.Base
{
    public static class ExtJ
    {
        public static string getJStr(JObj j, string name) => j.getJStr(name);
        public static bool getBool(JObj j, string name) => j.get<JBool>(name).b;
        public static bool getBoolOrSubs(JObj j, string name, bool subs) => j.getBoolOrSubs(name, subs);
        public static int getIntOrSubs(JObj j, string name, int subs) => j.getIntOrSubs(name, subs);

        /// <summary>
        /// A property value that is not a JStr becomes a null entry instead of failing; a missing
        /// or non-object property gives null.
        /// </summary>
        public static Dictionary<string, string> getStrDicOrNull(JObj j, string name) =>
            j.getJObjOrNull(name)?.props.ToDictionary(p => p.Key, p => (p.Value as JStr)?.s);
        public static Dictionary<string, string> getStrDic(JObj j, string name) =>
            getStrDicOrNull(j, name) ?? throw new ExcJSONDoc($"\"{name}\" missing or not JObj");
        public static Dictionary<string, string> getStrDicOrSubs(JObj j, string name, Dictionary<string, string> subs) =>
            getStrDicOrNull(j, name) ?? subs;

        /// <summary>
        /// The cast to JJ is lazy, so an element of another kind throws InvalidCastException only
        /// when the result is enumerated.
        /// </summary>
        public static IEnumerable<T> fromJArray<T, JJ>(Func<JJ, T> f, JArr a) where JJ : J => a.list.Select(p => f((JJ)p));
        public static IEnumerable<string> fromJArrayStrs(this JArr a) => fromJArray((JStr p) => p.s, a);
        public static IEnumerable<int> fromJArrayInts(this JArr a) => fromJArray((JNum p) => (int)p.GetLNG, a);
    }
}
