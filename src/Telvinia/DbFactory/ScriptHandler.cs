/*
 * Finds a directory of SQL scripts near the running program and executes one script file's whole
 * text as a single command on a transaction's connection.
 */
namespace Telvinia.DbFactory
{
    using System.Collections.Generic;
    using System.Data.Common;
    using System.IO;
    using System.Linq;
    using Component;
    using Data.Base;

    public class ScriptHandler
    {
        public static DirectoryInfo TryToFindScripts2(string dir, string backup = null)
        {
            string startupPath = System.Windows.Forms.Application.StartupPath;
            // Candidates are tried in this order: the startup folder, the AppDomain base folder,
            // then one, two and three levels above the startup folder, with backup last. The first
            // one that exists wins, and the parent steps use Windows backslash paths.
            List<string> candidates = new string[]
            {
                Path.Combine(startupPath, dir),
                Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, dir),
                Path.Combine(startupPath, @"..\" + dir),
                Path.Combine(startupPath, @"..\..\" + dir),
                Path.Combine(startupPath, @"..\..\..\" + dir)
            }.ToList();
            if(backup != null)
            {
                candidates.Add(Path.Combine(backup, dir));
            }
            foreach (string candidate in candidates)
            {
                DirectoryInfo dirinfo2 = new DirectoryInfo(candidate);
                if (dirinfo2.Exists)
                {
                    return dirinfo2;
                }
            }
            throw new DataSourceException("Script execution failed: Script directory {0} not found.".exFmt(dir));
        }

        public static void ExecuteScript(string dir, string file, DbTransaction dba)
        {
            DirectoryInfo dirinfo = TryToFindScripts2(dir);
            // file is treated as a search pattern, so a wildcard could match several files;
            // exactly one match is required.
            FileInfo[] fi = dirinfo.GetFiles(file);
            if (fi.Length != 1)
            {
                throw new DataSourceException("Script execution failed: Script {0} not found.".exFmt(file));
            }
            // The whole file goes to the server as one command text, so a script with several
            // statements relies on the provider accepting multiple statements in one command.
            string contents = File.ReadAllText(fi[0].FullName);
            using (DbCommand q = dba.CreateCommand(contents))
            {
                q.ExecuteNonQuery();
            }
        }
    }
}
