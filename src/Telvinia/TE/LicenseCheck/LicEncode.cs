/*
 * Hashes the source text once, then maps each secret-key character with that hash to a digit or
 * capital letter.
 */
using System;
using System.Linq;

namespace Telvinia.TE.LicenseCheck
{
  public static class LicEncode
  {
    private static int getEncHash(string src)
    {
      var hash = 0;
      for (var i = 1; i <= src.Length; i++)
      {
        hash += Convert.ToInt32(src[i - 1]) * (i % 7 + 1);
      }
      return hash;
    }

    private static char getEncLetter(char c, int s)
    {
      // val 1 to 10 gives '0' to '9' and 11 to 36 gives 'A' to 'Z'; with s 328 and c 'A', 328 %
      // 845 % 36 + 1 = 5, which gives '4'.
      var val = s % (13 * c) % 36 + 1;
      return Convert.ToChar((val <= 10 ? 48 : 65) + val - (val <= 10 ? 1 : 11));
    }

    public static string EncStringToKey(string src, string SecretKey)
    {
      int summe = getEncHash(src);
      return new string(SecretKey.Select(p => getEncLetter(p, summe)).ToArray());
    }
  }
}
