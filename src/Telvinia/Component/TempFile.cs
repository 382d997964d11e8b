/*
 * Manages one static temp directory. Initialize must run first: it creates or keeps the directory,
 * optionally wipes it, seeds the random generator and sets TempDirectory. CreateFile and
 * CreateDirectory pick random names under it until one is unused, then create it. Clean empties
 * the directory but keeps it initialized. CleanUp deletes the directory and clears TempDirectory,
 * so creation calls throw again until Initialize runs.
 */
using System;
using System.IO;

namespace Telvinia.Component
{
    public static class TempFile
    {
        private const string PREFIX_FILE = "tmp";
        private const string PREFIX_DIRECTORY = "TMPDIR";
        private const string SUFFIX_FILE = "tmp";

        /// <summary>
        /// Set by Initialize; it supplies the numbers in generated names.
        /// </summary>
        private static Random _randomizer;

        public static string TempDirectory { get; private set; }

        public static bool IsInitialized()
        {
            return TempDirectory != null;
        }

        public static void Initialize(string tempdir, bool delete) {
            // An existing directory keeps its contents unless delete is true; in that case it is
            // removed and recreated empty.
            if(Directory.Exists(tempdir)) {
                if (delete) {
                    Directory.Delete(tempdir, true);
                    Directory.CreateDirectory(tempdir);
                }
            } else {
                Directory.CreateDirectory(tempdir);
            }
            var now = DateTime.Now;
            // The seed is the sum of the current time's fields.
            _randomizer = new Random(now.Millisecond + now.Second + now.Minute + now.Hour + now.Day + now.Month + now.Year);
            TempDirectory = tempdir;
        }

        public static void CleanUp()
        {
            if (!IsInitialized()) return;
            Directory.Delete(TempDirectory, true);
            TempDirectory = null;
        }

        public static void Clean()
        {
            if (!IsInitialized()) return;
            var di = new DirectoryInfo(TempDirectory);
            foreach (var sd in di.GetDirectories()) {
                // Each delete failure is swallowed, so one locked entry does not stop the rest
                // from being removed.
                try { sd.Delete(true); } catch (Exception) { }
            }
            foreach (FileInfo fi in di.GetFiles()) {
                try { fi.Delete(); } catch (Exception) { }
            }
        }

        public static string CreateFile()
        {
            // Throws before Initialize and after CleanUp.
            if (!IsInitialized())
                throw new MethodAccessException("class not properly initialized");

            int rnd;
            string strFilename;
            var path = "";
            // Names look like "tmp<random>.tmp"; the loop draws again whenever the path already
            // exists.
            do {
                rnd = _randomizer.Next();
                strFilename = string.Format("{0}{1}.{2}", PREFIX_FILE, rnd, SUFFIX_FILE);
                path = Path.Combine(TempDirectory, strFilename);
            } while (File.Exists(path));
            // File.Create returns an open stream, and closing it releases the handle so the caller
            // can open the empty file.
            File.Create(path).Close();
            return path;
        }

        public static string CreateDirectory()
        {
            if (!IsInitialized())
                throw new MethodAccessException("class not properly initialized");
            int rnd;
            string dirName;
            var path = "";
            do {
                rnd = _randomizer.Next();
                // Directory names look like "TMPDIR<random>" and get the same retry on collision.
                dirName = string.Format("{0}{1}", PREFIX_DIRECTORY, rnd);
                path = Path.Combine(TempDirectory, dirName);
            } while (Directory.Exists(path));
            Directory.CreateDirectory(path);
            return path;
        }
    }
}
