/*
 * Returns the flag bitmap for a suffix from the flag resources and caches it per suffix, so later
 * calls skip the resource lookup.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Telvinia.Resources {
  public static class Extensions {
    static readonly SortedDictionary<string, Bitmap> lngToFlag = new SortedDictionary<string, Bitmap>();
    public static Bitmap GetNationalFlag(this string s) {
      if (!lngToFlag.ContainsKey(s)) {
        lngToFlag.Add(s, (Bitmap)ResourcesFlags.ResourceManager.GetObject("ImageFlag_" + s));
      }
      return lngToFlag[s];
    }

  }
}
