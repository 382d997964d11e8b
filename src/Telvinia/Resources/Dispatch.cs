/*
 * Reads text files embedded in the assembly and builds one license report from them. A component
 * list names each license, and each license contributes its text and the packages it covers.
 * Blocks are separated by a line of 80 asterisks.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Telvinia.Resources {
  public static class Dispatch {
    public static readonly string line = new string('*', 80) + "\r\n";

    public static string getEmbRscTxt(string s) {
      var name = "Telvinia.Resources." + s + ".txt";
      using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(name)) {
        using (var reader = new StreamReader(stream)) {
          return reader.ReadToEnd();
        }
      }
    }
    public static List<string> getEmbRscTxtAsList(string s) {
      // Splitting on LF and trimming CR handles both line-ending styles, and blank or
      // whitespace-only lines are dropped.
      var l1 = getEmbRscTxt(s).Split('\n').Select(p => p.Trim('\r')).Where(p => !string.IsNullOrWhiteSpace(p)).ToList();
      return l1;
    }
    public static string getLicTxtSingle(string s) {
      var l1 = getEmbRscTxtAsList(s+"_PCK");           
      var k1 = string.Join("\r\n", l1);
      var k2 = getEmbRscTxt(s+"_TXT");
      return "\r\nLicense:\r\n\r\n" + k2 + "\r\n\r\n\r\nThis license applies to:\r\n\r\n" + k1 + "\r\n\r\n";
    }
    public static string getLicTxtAll() {
      var l1 = getEmbRscTxtAsList("Lic.Components").Select(p => getLicTxtSingle(p)).ToList();
      // Trimming removes the line breaks and spaces that the first and last blocks carry at their
      // outer ends.
      var k1 = string.Join(line, l1).Trim("\r\n ".ToArray());
      return k1;
    }
  }
}
