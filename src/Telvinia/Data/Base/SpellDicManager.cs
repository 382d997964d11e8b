/*
 * Builds the list of available spell dictionaries for a directory. It starts with a default entry,
 * adds entries from the tab-separated lines of spellcheck.lst, then adds every *.dic file not
 * already named, and sorts the list by display name. FindMatchingDict then returns the first
 * dictionary whose short name equals one of several name forms of a culture.
 */
using System.Collections.Generic;
using System.IO;

using Telvinia.Component;

namespace Telvinia.Data.Base
{
    public class SpellDicManager
    {
        public List<SpellDic> Dictionaries { get; }

        public SpellDicManager(string path)
        {
            var set = new Dictionary<string,bool>();
            // A missing directory yields an empty list, without even the default entry.
            if (!Directory.Exists(path))
            {
                Dictionaries = new List<SpellDic>();
                return;
            }


            string spellCheckList = Path.Combine(path, "spellcheck.lst");
            // The default entry has empty names and empty German and English translations.
            SpellDic defaultDic = new SpellDic("", "", "");
            Dictionaries = new List<SpellDic> { defaultDic };
            defaultDic.Translations.Add("de-DE", "");
            defaultDic.Translations.Add("en-GB", "");

            if (File.Exists(spellCheckList))
            {
                try
                {
                    string line;
                    // Any exception while reading the list is swallowed, so a bad file keeps only
                    // the entries added before the failure.
                    using (StreamReader reader = new StreamReader(spellCheckList))
                    while ((line = reader.ReadLine()) != null)
                    {
                        line = line.Trim();
                        // Blank lines and lines starting with # are skipped. A line needs at least
                        // five tab-separated fields, and fields beyond the fifth are ignored.
                        if (line.StartsWith("#") || line.Length == 0)
                            continue;
                        string[] lineSplitted = line.Split('\t');
                        if (lineSplitted.Length < 5)
                            continue;
                        // Fields 0 to 2 go to the constructor, field 3 becomes the de-DE
                        // translation and field 4 the en-GB translation.
                        SpellDic spellDic = new SpellDic(lineSplitted[0], lineSplitted[1], lineSplitted[2]);
                        spellDic.Translations.Add("de-DE", lineSplitted[3]);
                        spellDic.Translations.Add("en-GB", lineSplitted[4]);
                        Dictionaries.Add(spellDic);
                    }
                }
                catch (System.Exception)
                {
                } // Exceptions must not stop STF Studio
            }

            foreach (SpellDic dic in Dictionaries) {
                // The indexer assignment tolerates duplicate DictName values. A .dic file is later
                // skipped only when its full name, extension included, equals a collected
                // DictName.
                set[dic.DictName] = true;
            }

            DirectoryInfo dictionaryPath = new DirectoryInfo(path);
            foreach (var fileInfo in dictionaryPath.GetFiles("*.dic"))
            {
                try
                {
                    if (set.ContainsKey(fileInfo.Name))
                        continue;
                    string dicsName = Path.GetFileNameWithoutExtension(fileInfo.Name);
                    // A file "x.dic" gives the name "x", the affix file "x.aff", and the file name
                    // as both translations.
                    SpellDic spellDic = new SpellDic(dicsName, fileInfo.Name, dicsName + ".aff");
                    spellDic.Translations.Add("de-DE", fileInfo.Name);
                    spellDic.Translations.Add("en-GB", fileInfo.Name);
                    Dictionaries.Add(spellDic);
                }
                catch (System.ArgumentException e)
                {
                    // Only ArgumentException is logged here; any other exception leaves the
                    // constructor.
                    ErrorManager.Write("Could not split dictionary filename for " + fileInfo.Name, e);
                }
            }

            // Sorting after all additions means the default entry and list entries are not
            // necessarily first.
            Dictionaries.Sort((a,b)=>a.DisplayName.CompareTo(b.DisplayName));

        }

        public SpellDic FindMatchingDict(Cul culture)
        {
            // Candidate names include the underscore form of Name, for dictionaries named with "_"
            // instead of "-".
            var s = new List<string>{
                                           culture.DisplayName,
                                           culture.Name,
                                           culture.Name.Replace('-', '_'),
                                           culture.ThreeLetterISOLanguageName,
                                           culture.TwoLetterISOLanguageName,
                                           culture.IetfLanguageTag};

            // A neutral culture also contributes the name of its ToNeutralCulture.
            if (culture.IsNeutralCulture)
                s.Add(culture.ToNeutralCulture.Name);

            // Returns the first match in sorted order, or null when no ShortName equals any
            // candidate.
            foreach (var dic in Dictionaries)
            {
                if (s.Contains(dic.ShortName))
                {
                    return dic;
                }
            }
            return null;

        }
    }
}
