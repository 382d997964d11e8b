using System.Collections.Generic;

namespace Telvinia.Data.Base
{
    /// <summary>
    /// Settings as [section] key=value pairs; subclasses load them from a file, an XML node or
    /// the database and write them back in Save.
    /// </summary>
    public abstract class IniObject
    {
        public Dictionary<string, Dictionary<string, string>> Sections { get; } = new Dictionary<string, Dictionary<string, string>>();

        public abstract void Save(bool quoted);

        public bool IsEmpty { get { return Sections.Count == 0; } }

        public string GetSectionValue(string sec, string key) { return GetSectionValue(sec, key, null); }

        public string GetSectionValue(string sec, string key, string def)
        {
            return Sections.TryGetValue(sec, out var s) && s.TryGetValue(key, out var v) ? v : def;
        }

        public string SetSectionValue(string sec, string key, string v)
        {
            if (!Sections.ContainsKey(sec)) Sections.Add(sec, new Dictionary<string, string>());
            Sections[sec][key] = v;
            return v;
        }

        public bool GetSectionBool(string sec, string key, bool def)
        {
            return bool.TryParse(GetSectionValue(sec, key), out bool b) ? b : def;
        }

        public string SetSectionBool(string sec, string key, bool v) { return SetSectionValue(sec, key, v.ToString()); }

        public int GetSectionInt(string sec, string key, int def)
        {
            return int.TryParse(GetSectionValue(sec, key), out int i) ? i : def;
        }

        public string SetSectionInt(string sec, string key, int v) { return SetSectionValue(sec, key, v.ToString()); }

        public IniSectionDisplay Display { get { return new IniSectionDisplay(this); } }
        public IniSectionCol Cols { get { return new IniSectionCol(this); } }
        public IniSectionLanguage Language { get { return new IniSectionLanguage(this); } }
        public IniSectionContextWins ContextWins { get { return new IniSectionContextWins(this); } }

        /// <summary>search the TM and terminologies in the checked culture only, not in all cultures of its language</summary>
        public bool useChkCul { get { return ContextWins.USECULONLY; } }
    }
}
