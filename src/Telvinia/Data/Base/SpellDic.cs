/*
 * Names a spelling dictionary by its dictionary and affix names and a short name, and holds a
 * display name for each culture name in Translations.
 */
using System.Collections.Generic;
using Telvinia.Resources;

namespace Telvinia.Data.Base
{
    public class SpellDic
    {
        public  SpellDic(string shortname, string dic, string affix)
        {
            ShortName = shortname;
            DictName = dic;
            AffixName = affix;
        }
        
        public Dictionary<string, string> Translations { get; } = new Dictionary<string, string>();

        public string DictName { get; }
        public string AffixName { get; }
        public string ShortName { get; }

        public string DisplayName
        {
            get
            {
                // Uses the current culture's name when Translations has an entry for it and en-GB
                // otherwise; if en-GB is missing too, the indexer throws KeyNotFoundException.
                // Example: a current culture of de-DE with no de-DE entry shows the en-GB text.
                System.Globalization.CultureInfo ci = ExtLanguageText.getCurrentCulture(LanguageTexts.DefaultTexts);
                string curlng = ci?.Name ?? "en-GB";
                return Translations[Translations.ContainsKey(curlng) ? curlng : "en-GB"];
            }
        }
    }
}
