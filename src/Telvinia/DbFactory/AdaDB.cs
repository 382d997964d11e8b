/*
 * Runs numbered SQL script files inside a caller's database transaction. getScripts locates a
 * script directory, keeps the files whose names start with a digit and end in ".sql", and returns
 * their full paths sorted. ExScriptsS, or its instance wrapper ExScripts, then executes each
 * file's whole text as one command in that transaction. On a read or database error it rolls the
 * transaction back and throws DataSourceException. Committing after success is left to the caller.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.DbFactory
{
    public abstract class AdaDB
    {
        protected AdaDB()
        {

        }

        public void ExScripts(DbTransaction dba, IEnumerable<string> fns)
        {
            AdaDB.ExScriptsS(dba, fns);
        }


        public static void ExScriptsS(DbTransaction dba, IEnumerable<string> sqlfiles)
        {
            // Tracks the script being read so the IOException message can name the file that
            // failed.
            string current = null;
            try
            {
                foreach (string fileName in sqlfiles)
                {
                    current = fileName;
                    using (StreamReader sr = new StreamReader(fileName))
                    {
                        using (DbCommand cmd = ExtDB.CreateCommand(dba, sr.ReadToEnd()))
                        {
                            cmd.ExecuteNonQuery();
                        }
                    }
                }
            }
            catch (IOException e)
            {
                // Only IO and database errors roll back here; any other exception reaches the
                // caller with the transaction still open.
                dba.Rollback();
                throw new DataSourceException(string.Format("Could not read SQL script {0}.", current), e);
            }
            catch (DbException e)
            {
                dba.Rollback();
                ErrorManager.Write("Error during execution of SQL scripts.", e);
                throw new DataSourceException("Could not create database", e);
            }

        }

        public static List<string> getScripts(string dn, string backup = null)
        {
            return getScripts(ScriptHandler.TryToFindScripts2(dn, backup));
        }


        public static List<string> getScripts(DirectoryInfo di)
        {

            // A null directory means TryToFindScripts2 located no script folder.
            if (di == null)
            {
                throw new DataSourceException("Could not find SQL scripts.");
            }

            // Reading all files in the given directory into an array.
            FileInfo[] files = di.GetFiles();

            List<string> fileNames = new List<string>();
            foreach (FileInfo file in files)
            {
                // The extension comparison is case-sensitive, so "01_init.SQL" is skipped, as is
                // "readme.sql" because it does not start with a digit.
                if (file.Name[0] >= '0' &&
                    file.Name[0] <= '9' &&
                    file.Extension == ".sql")
                {
                    fileNames.Add(file.FullName);
                }
            }

            // Execution order is plain string order of full paths: "02_b.sql" runs before
            // "10_a.sql", but "10_a.sql" also runs before "2_c.sql".
            fileNames.Sort( );

            return fileNames;
        }
    }
}
