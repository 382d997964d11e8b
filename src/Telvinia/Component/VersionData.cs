/*
 * Reads update information from XML into VersionData records keyed by a major.minor Version and
 * picks the entry that applies to a given application version. V44 recognises several XML layouts
 * and builds the sorted map, and V44Find chooses from it. FromXmlNode reads the five child
 * elements of each entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Telvinia.Component
{
    public class VersionData
    {
        public Version last { get; }
        public string url { get; }
        public string txt { get; }
        public string en { get; }
        public string de { get; }
        public VersionData(string v, string url, string txt, string de, string en) : this(new Version(v), url, txt, de, en) { }
        public VersionData(Version v, string url, string txt, string de, string en)
        {
            last = v;
            this.url = url;
            this.txt = txt;
            this.de = de;
            this.en = en;
        }
        public static VersionData V44Find(XmlDocument x, Version app)
        {
            return V44Find(V44(x), app);
        }
        /// <summary>
        /// Narrows the ascending keys to those sharing app's major and minor, else app's major,
        /// else all keys. It then returns the first key not below app, or the largest key in that
        /// group if none qualifies. Example: with keys 4.3, 4.4 and 5.0, app 4.2 picks 4.3 and app
        /// 6.1 falls back to 5.0. Key 4.4 compares below app 4.4.2 and is reached only through the
        /// fallback. An empty map makes Last throw.
        /// </summary>
        public static VersionData V44Find(SortedDictionary<Version, VersionData> data, Version app)
        {
            var r = data.Keys.ToList();
            var rm = r.Where(p => p.Major == app.Major).ToList();
            var rmi = rm.Where(p => p.Minor == app.Minor).ToList();
            var avail = rmi.Count > 0 ? rmi : rm.Count > 0 ? rm : r;
            foreach (var avalpha in avail)
            {
                if (avalpha >= app) return data[avalpha];
            }
            return rmi.Count > 0 ? data[rmi.Last()] : rm.Count > 0 ? data[rm.Last()] : data.Values.Last();
        }
        public static SortedDictionary<Version, VersionData> V44(XmlDocument x)
        {
            // The nested list is checked before the single root version element so that a root
            // version holding a versions list is read as a list. Any other document becomes one
            // entry filed under 5.0.
            if (x.SelectNodes("versions").Count > 0)
            {
                return readVersionNodesAll(x.SelectNodes("versions/version"));
            }
            if (x.SelectNodes("version/versions/version").Count > 0)
            {
                return readVersionNodesAll(x.SelectNodes("version/versions/version"));
            }
            if (x.SelectNodes("version").Count > 0)
            {
                return readVersionNodesSingle(x.SelectSingleNode("version"));
            }
            return new SortedDictionary<Version, VersionData>() { { new Version(5, 0), VersionData.FromXmlNode(x.DocumentElement) } };
        }
        private static SortedDictionary<Version, VersionData> readVersionNodesSingle(XmlNode n)
        {
            VersionData v = VersionData.FromXmlNode(n);
            // The key drops build and revision, so lastversion 4.4.7 is filed under 4.4.
            return ExDic.ExtoDicSrt(new Version(v.last.Major, v.last.Minor), v);
        }
        private static SortedDictionary<Version, VersionData> readVersionNodesAll(XmlNodeList nl)
        {
            SortedDictionary<Version, VersionData> d = new SortedDictionary<Version, VersionData>();
            foreach (XmlNode n in nl)
            {
                // A missing or non-numeric major or minor attribute throws, and Add throws on a
                // second entry with the same major.minor.
                Version v = new Version(int.Parse(n.Attributes["major"].Value), int.Parse(n.Attributes["minor"].Value));
                d.Add(v, VersionData.FromXmlNode(n));
            }
            return d;
        }
        public static VersionData V43(XmlDocument d) { return FromXmlNode(d.SelectSingleNode("version")); }
        public static VersionData FromXmlNode(XmlNode n)
        {
            // All five child elements must exist, since SelectSingleNode yields null for a missing
            // one. de_DE and en_GB fill the de and en properties, and lastversion must parse as a
            // Version.
            return new VersionData(n.SelectSingleNode("lastversion").InnerText, n.SelectSingleNode("downloadurl").InnerText, n.SelectSingleNode("downloadtext").InnerText, n.SelectSingleNode("de_DE").InnerText, n.SelectSingleNode("en_GB").InnerText);
        }
    }
}
