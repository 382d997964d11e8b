/*
 * Base for typed views of one section of an IniObject. Each accessor passes the fixed section name
 * Sec, together with the key, to the IniObject's section methods, so subclasses only choose keys
 * and defaults.
 */
using Telvinia.Component;
using System.Windows.Forms;

namespace Telvinia.Data.Base
{
    public abstract class IniSection
    {


        /// <summary>
        /// Builds compound keys, e.g. ("de-DE", "FontName") gives "de-DE#FontName".
        /// </summary>
        public string BuildIniName(string p1, string p2) { return string.Format("{0}#{1}", p1, p2); }

        public IniObject Ini { get; private set; }
        public string Sec { get; private set; }
        /// <summary>
        /// True when the key has no value in this section.
        /// </summary>
        public bool isNull(string key)
        {
            return Ini.GetSectionValue(Sec, key) == null;
        }
        public string set(string key, string v)
        {
            return Ini.SetSectionValue(Sec, key, v);
        }
        public string get(string key)
        {
            return Ini.GetSectionValue(Sec, key);
        }


        /// <summary>
        /// def is handed to the IniObject and used for a missing key.
        /// </summary>
        public string get(string key, string def)
        {
            return Ini.GetSectionValue(Sec, key, def);
        }

        public string setBool(string key, bool v)
        {
            return Ini.SetSectionBool(Sec, key, v);
        }
        public bool getBool(string key, bool defVal)
        {
            return Ini.GetSectionBool(Sec, key, defVal);
        }
        public string setInt(string key, int v)
        {
            return Ini.SetSectionInt(Sec, key, v);
        }
        public int getInt(string key, int defVal)
        {
            return Ini.GetSectionInt(Sec, key, defVal);
        }

        public IniSection(IniObject ini, string key) { this.Ini = ini; Sec = key; }
    }
}
