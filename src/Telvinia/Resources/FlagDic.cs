/*
 * Singleton that, when created, collects each invariant-culture flag resource whose key starts
 * with "ImageFlag_" into a sorted dictionary keyed by the rest of the name.
 */
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;

namespace Telvinia.Resources {
  public class FlagDic {
    public static readonly FlagDic Instance = new FlagDic();
    private FlagDic() {
      foreach (DictionaryEntry c in ResourcesFlags.ResourceManager.GetResourceSet(CultureInfo.InvariantCulture, true, false)) {
        var name = (string)c.Key;
        if (name.StartsWith("ImageFlag_")) {
          var img = (Image)c.Value;
          // Substring(10) drops the 10-character "ImageFlag_" prefix, so "ImageFlag_de" is stored
          // under "de".
          var flagStr = name.Substring(10);
          // If two keys give the same suffix, the first one found is kept.
          if (!this.FlagImages.ContainsKey(flagStr)) {
            this.FlagImages.Add(flagStr, img);
          }
        }
      }
    }
    public SortedDictionary<string, Image> FlagImages { get; } = new SortedDictionary<string, Image>();
  }
}
