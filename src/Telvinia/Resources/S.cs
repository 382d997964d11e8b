using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Telvinia.Resources {
  /// <summary>
  /// Shared string constants and helpers: line end, format, Windows-style paths, UI keys, data
  /// folders and the version files of the update check.
  /// </summary>
  public static class S {
    /// <summary>The line end the editor writes and splits on.</summary>
    public const string ENL = "\r\n";

    public static string exFmt(string fmt, params object[] args) => string.Format(fmt, args);

    /// <summary>Windows-style paths (backslash separated), as the project files store them.</summary>
    public static class PATH {
      public static readonly char[] bsa = { CharConstants.Backslash };
      public static string join(List<string> segs) => string.Join(CharConstants.Backslash.ToString(), segs);
      /// <summary>"..\" n times: up n folders.</summary>
      public static string upi(int n) => string.Concat(Enumerable.Repeat(".." + CharConstants.Backslash, n));
    }

    public static class UI {
      /// <summary>Image keys.</summary>
      public static class IK {
        /// <summary>The toolbar image resource of an action: "Save" gives "ImageSave24x24".</summary>
        public static string FromActionKey(string key) => "Image" + key + "24x24";
      }
      /// <summary>Text keys of the dialog titles.</summary>
      public static class DIA {
        public const string InfKey = "dia.Info";
        public const string WarnKey = "dia.Warning";
        public const string ErrTitle = "dia.Error";
      }
    }

    public static class FILES {
      public static readonly string APP_DATA_DIR = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TELVINIA global GmbH", "TELVINIA Translation Editor 5");
      public static readonly string APP_DATA_DIR_SPELL = Path.Combine(APP_DATA_DIR, "SpellCheck");
    }

    /// <summary>
    /// Update check: the product version named in TranslationEditor.dat picks the version file
    /// to download.
    /// </summary>
    public static class UPD {
      public const string PROVEREXT = "EXT";
      public const string PROVERNET = "NET";
      public const string PROVERENT = "ENT";

      const string SERVER = "https://updates.example/versioncheck/";
      const string VFILE = "actuallasttversion.xml";
      public const string ACTUALVERSIONFILESPELL = VFILE;
      public const string AVSTD = SERVER + "std/" + VFILE;
      public const string AVEXT = SERVER + "ext/" + VFILE;
      public const string AVINT = SERVER + "int/" + VFILE;
      public const string AVNETEXT = SERVER + "net/" + VFILE;
      public const string AVENTEXT = SERVER + "ent/" + VFILE;
    }
  }
}
