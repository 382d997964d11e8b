using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Telvinia.Data.Base
{
    public class JObj : J
    {
        public Dictionary<string, J> props { get; private set; }

        public JObj()
        {
            props = new Dictionary<string, J>();
        }

        public JObj(JObj o)
        {
            // Shares o's dictionary instead of copying it, so an Add through either object shows
            // in both.
            props = o.props;
        }

        /// <summary>
        /// A missing name throws KeyNotFoundException here, unlike the get methods.
        /// </summary>
        public J this[string name] => props[name];

        #region Add
        /// <summary>
        /// Dictionary.Add throws on a repeated name; JReader assigns props directly, so a repeated
        /// name in parsed text keeps its last value.
        /// </summary>
        public void Add(string name, J val) => props.Add(name, val);
        public void Add(string name, string val) => Add(name, new JStr(val));
        public void Add(string name, int val) => Add(name, new JNum(val));
        public void Add(string name, bool val) => Add(name, new JBool(val));
        public void Add(string name, Enum val) => Add(name, val.ToString());
        public void Add(string name, Cul val) => Add(name, val.Name);

        public void Add(string name, Dictionary<string, string> val)
        {
            var o = new JObj();
            foreach (var p in val)
                o.Add(p.Key, p.Value);
            Add(name, o);
        }
        #endregion

        #region get
        /// <summary>
        /// A property of another J type, or a JSON null stored as null, also yields null through
        /// the as cast.
        /// </summary>
        internal T getOrNull<T>(string name) where T : J => props.ContainsKey(name) ? props[name] as T : null;

        internal T get<T>(string name) where T : J =>
            getOrNull<T>(name) ?? throw new ExcJSONDoc($"\"{name}\" missing or not {typeof(T).Name}");

        public string getJStr(string name) => get<JStr>(name).s;
        public string getJStrOrNull(string name) => getOrNull<JStr>(name)?.s;
        public string getJStrOrSubs(string name, string subs) => getJStrOrNull(name) ?? subs;

        /// <summary>
        /// A missing or non-number property gives subs; a double such as 3.9 comes back as 3 from
        /// GetLNG.
        /// </summary>
        public int getIntOrSubs(string name, int subs) => (int?)getOrNull<JNum>(name)?.GetLNG ?? subs;
        public int getIntOrMin(string name) => getIntOrSubs(name, int.MinValue);
        public double getDbl(string name) => get<JNum>(name).getDBL;

        public bool getBoolOrSubs(string name, bool subs) => getOrNull<JBool>(name)?.b ?? subs;
        public bool getBoolOrFalse(string name) => getBoolOrSubs(name, false);
        public bool getBoolOrTrue(string name) => getBoolOrSubs(name, true);

        public JObj getJObj(string name) => get<JObj>(name);
        public JObj getJObjOrNull(string name) => getOrNull<JObj>(name);

        public JArr getArr(string name) => get<JArr>(name);
        public JArr getJArrOrNul(string name) => getOrNull<JArr>(name);
        public List<T> getArr<T, JJ>(Func<JJ, T> f, string name) where JJ : J => ExtJ.fromJArray(f, getArr(name)).ToList();
        public IEnumerable<string> getArrStr(string name) => getArr(name).fromJArrayStrs();

        /// <summary>
        /// ein String oder ein Array von Strings
        /// </summary>
        public string[] getStrArrFromStrOrArr(string name) =>
            getOrNull<JArr>(name) != null ? getArrStr(name).ToArray() : new[] { getJStr(name) };

        /// <summary>
        /// Pfad, relativ zu root (falls angegeben)
        /// </summary>
        public string getRelPath(string name, string root) => root == null ? getJStr(name) : Path.Combine(root, getJStr(name));
        #endregion

        /// <summary>
        /// als einziges Dokument zum Speichern in die Datei fn
        /// </summary>
        public JDocAgg toDocAgg(string fn)
        {
            // Only the file-name part serves as key and document name, so "out/a.json" gives
            // "a.json"; the JDoc shares this object's properties.
            string k = Path.GetFileName(fn);
            return new JDocAgg(new Dictionary<string, JDoc> { { k, new JDoc(k, this) } });
        }
    }
}
