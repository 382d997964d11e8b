using System.Collections.Generic;
using System.IO;

namespace Telvinia.Component
{
    /// <summary>A text file of sections: a "[name]" line, then the section's lines up to the next "[".</summary>
    public class ConfigFile
    {
        public class Section
        {
            public Section(string name) { Name = name; }

            public string Name { get; }

            public List<string> Lines { get; } = new List<string>();
        }

        public List<Section> Sections { get; } = new List<Section>();

        public static ConfigFile Read(string fn)
        {
            var ret = new ConfigFile();
            foreach (var raw in File.ReadAllLines(fn))
            {
                var l = raw.Trim();
                if (l.StartsWith("["))
                    ret.Sections.Add(new Section(l));
                else if (l.Length > 0 && ret.Sections.Count > 0)
                    ret.Sections[ret.Sections.Count - 1].Lines.Add(l);
            }
            return ret;
        }

        /// <summary>"key = value" into (key, value); a line without '=' gives (line, "").</summary>
        public static (string, string) SplitConfigLine(string l)
        {
            int i = l.IndexOf('=');
            return i < 0 ? (l.Trim(), "") : (l.Substring(0, i).Trim(), l.Substring(i + 1).Trim());
        }
    }
}
