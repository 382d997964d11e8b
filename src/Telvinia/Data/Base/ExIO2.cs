/*
 * File-system helpers reached through the singleton I. They rename a file's base name or
 * extension, re-encode a file in place, list files by extension, and pair same-named files across
 * two folders. Each rename keeps the file in its own directory and goes through File.Move, which
 * fails if a file with the target name already exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using Telvinia.Component;
namespace Telvinia.Data.Base
{
    public class ExIO2
    {
        public static ExIO2 I = new ExIO2();
        private ExIO2() { }
        /// <summary>
        /// The function receives the name without its extension, e.g. prev "C:\a\b.txt" with n
        /// =&gt; n + "_old" becomes "C:\a\b_old.txt".
        /// </summary>
        public void renameFile(string prev, Func<string, string> a)
        {
            string dir = Path.GetDirectoryName(prev);
            string name = Path.GetFileNameWithoutExtension(prev);
            string newname = a(name);
            string ext = Path.GetExtension(prev);
            var fi_ = new FileInfo(Path.Combine(dir, ExString.exFmt("{0}{1}", newname, ext)));
            File.Move(prev, fi_.FullName);
        }
        /// <summary>
        /// Renames each top-level file in fld that matches prev's filter so that it carries the
        /// next extension.
        /// </summary>
        public void setExt(string fld, FileExtEnum prev, FileExtEnum next)
        {
            string[] ffx = Directory.GetFiles(fld, ExFileExtEnum.CreateFileFilter(prev));
            foreach (string f in ffx) setExt(f, next);
        }

        /// <summary>
        /// The new extension is the enum member's name, so FileExtEnum.json turns "x.txt" into
        /// "x.json".
        /// </summary>
        public void setExt(string prev, FileExtEnum ext)
        {
            string dir = Path.GetDirectoryName(prev);
            string name = Path.GetFileNameWithoutExtension(prev);
            var fi_ = new FileInfo(Path.Combine(dir, ExString.exFmt("{0}.{1}", name, ext.ToString())));
            File.Move(prev, fi_.FullName);
        }
        /// <summary>
        /// Reads the whole file into memory with src and rewrites it with tgt, so the file must fit
        /// in memory.
        /// </summary>
        public void setEncoding(string file, Encoding src, Encoding tgt)
        {
            string s = File.ReadAllText(file, src);
            File.WriteAllText(file, s, tgt);
        }


        /// <summary>
        /// rec switches the search from the top directory only to all subdirectories.
        /// </summary>
        public List<string> getFiles(string f, FileExtEnum e, bool rec = false)
        {
            return Directory.GetFiles(f, ExFileExtEnum.CreateFileFilter(e), rec ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly).ToList().ToList();
        }


        /// <summary>
        /// Pairs top-level files of fld1 and fld2 whose names without extension match exactly
        /// (case-sensitive ==). Each fld1 file takes its first match, and a file with no
        /// counterpart is left out of the result.
        /// </summary>
        public List<FIPair> getfps(string fld1, string fld2, FileExtEnum ext)
        {
            List<string> a = getFiles(fld1, ext, false);
            List<string> b = getFiles(fld2, ext, false);
            List<FIPair> ret = new List<FIPair>();
            List<string> hits = new List<string>();
            foreach (string s1 in a)
            {
                string name = Path.GetFileNameWithoutExtension(s1);
                foreach (string s2 in b)
                {
                    string name2 = Path.GetFileNameWithoutExtension(s2);
                    if (name2 == name)
                    {
                        ret.Add(new FIPair(s1, s2));
                        hits.Add(s1); break;
                    }
                }
            }
            return ret;
        }

    }
}
