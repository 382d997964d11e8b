using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;

namespace Telvinia.Resources {
  public class FlagDic {
    public static readonly FlagDic Instance = new FlagDic();
    private FlagDic() {
      foreach (DictionaryEntry c in ResourcesFlags.ResourceManager.GetResourceSet(CultureInfo.InvariantCulture, true, false)) {
        var k1 = (string)c.Key;
        if (k1.StartsWith("ImageFlag_")) {
          var img = (Image)c.Value;
          var s1 = k1.Substring(10);
          if (!this.FlagImages.ContainsKey(s1)) {
            this.FlagImages.Add(s1, img);
          }
        }
      }
    }
    public SortedDictionary<string, Image> FlagImages { get; } = new SortedDictionary<string, Image>();
  }
}
