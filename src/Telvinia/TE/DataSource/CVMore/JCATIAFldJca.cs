/*
 * Derives a project's folder layout from the main folder passed to the base class: a TIA_Daten
 * folder with screen and text-list subfolders, a read folder, and recursive listings of the XML
 * files under the screen and text-list folders.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Telvinia.TE.DataSource.CVMore {
    public class JCATIAFldJca : JCATIAFld {
        private const String TIA_Daten = "TIA_Daten";
        private const String read = "read";

        /// <summary>
        /// The embedded backslash acts as a separator on Windows, so each constant spans two folder
        /// levels.
        /// </summary>
        private const String subimg = @"HMI_RT_2\Screens";
        private const String subtl_ = @"HMI_RT_2\Textlists";
        private const String zzz = null;

        public String FldTIA_Daten => Path.Combine(Main, TIA_Daten);
        public String ScrFull => Path.Combine(FldTIA_Daten, subimg);
        public String TL_Full => Path.Combine(FldTIA_Daten, subtl_);
        public String Read => Path.Combine(Main, read);

        public List<String> GetFilesRec(String path, String pattern) => Directory.GetFiles(path, pattern, SearchOption.AllDirectories).ToList();
        public List<String> GetFilesRec(String path) => GetFilesRec(path, "*.xml");

        /// <summary>
        /// Each read scans the disk again and returns a new list; Directory.GetFiles throws if the
        /// folder does not exist.
        /// </summary>
        public List<String> allScrs => GetFilesRec(ScrFull);
        public List<String> allTL_s => GetFilesRec(TL_Full);
        /// <summary>
        /// All six data locations resolve to the same TIA_Daten folder.
        /// </summary>
        public override String DataRaw => FldTIA_Daten;
        public override String DataFiltered => FldTIA_Daten;
        public override String DataSplit => FldTIA_Daten;
        public override String Info => FldTIA_Daten;
        public override String SLDCC => FldTIA_Daten;
        public override String SLKDE => FldTIA_Daten;

        public JCATIAFldJca(String main) : base(main) { }

        public override List<String> All => throw new NotImplementedException();
    }
}
