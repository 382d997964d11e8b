/*
 * Checks in two styles: the ActionErrors methods collect an Exception-level not-found error for
 * each missing path, while the Throw methods throw at the first missing path.
 */
using System.IO;
using System.Linq;

namespace Telvinia.Component
{
    /// <summary>Checks that files and folders exist: as ActionErrors, or throwing.</summary>
    public static class ChecksFile
    {
        public static ActionErrors CheckFile(string fn) =>
            File.Exists(fn) ? ActionErrors.EMPTY : new ActionErrors(ErrLvl.Exception, new FileNotFoundException("File not found", fn));

        /// <summary>
        /// Combines one result per name, with EMPTY for each file that exists.
        /// </summary>
        public static ActionErrors CheckFiles(params string[] fns) => new ActionErrors(fns.Select(p => CheckFile(p)));

        public static ActionErrors CheckFolder(string fld) =>
            Directory.Exists(fld) ? ActionErrors.EMPTY : new ActionErrors(ErrLvl.Exception, new DirectoryNotFoundException("Folder not found: " + fld));

        public static ActionErrors CheckFolders(params string[] flds) => new ActionErrors(flds.Select(p => CheckFolder(p)));

        public static bool CheckFileThrow(string fn)
        {
            if (!File.Exists(fn))
                throw new FileNotFoundException("File not found", fn);
            return true;
        }

        /// <summary>
        /// All stops at the first missing file because CheckFileThrow throws; the result is true
        /// when all exist or the list is empty.
        /// </summary>
        public static bool CheckFilesThrow(params string[] fns) => fns.All(p => CheckFileThrow(p));

        public static bool CheckFolderThrow(string fld)
        {
            if (!Directory.Exists(fld))
                throw new DirectoryNotFoundException("Folder not found: " + fld);
            return true;
        }

        public static bool CheckFoldersThrow(params string[] flds) => flds.All(p => CheckFolderThrow(p));
    }
}
