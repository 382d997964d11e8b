/*
 * Filesystem helpers for checking that a file can be opened exclusively, reading lines, listing
 * subdirectories to a set depth and creating directories. It also rewrites paths by replacing the
 * folder just below a root. The rewrite methods cut strings by length, so they need backslash
 * separators and s must start with root.
 */
using System;
using System.Collections.Generic;

using System.IO;
using System.Linq;
using System.Linq;

namespace Telvinia.Component
{
    using static ExString;
    using static ExIenumerable;

	using Telvinia.Resources;

	public static class ExIO
	{
		/// <summary>
		/// Fails with a message for a read-only file, or when the file cannot be opened read-write
		/// with no sharing. A missing file also fails, because FileMode.Open throws and its message
		/// goes to help.
		/// </summary>
		public static bool CheckExclusive(string filename, out string help) // must be file
		{
			try
			{
				var fi = new FileInfo(filename);
				if (fi.Exists && fi.IsReadOnly)
				{
					help = ExLngTxts.ExlngDefTxt("file.IsReadOnly"); //"File is readonly"
					return false;
				}
				System.IO.File.Open(filename, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Close();
			}
			catch (Exception e)
			{
				help = e.Message;
				return false;
			}
			help = null;
			return true;
		}
		public static string ExRemoveExtension(this string fn) => Path.GetFileNameWithoutExtension(fn);

		public static List<string> exFileReadLines(this string fn)
		{
			var buf = new List<string>();
			using (StreamReader sr = File.OpenText(fn))
				while (!sr.EndOfStream)
					buf.Add(sr.ReadLine());
			return buf;
		}
		/// <summary>
		/// rec counts the levels to descend below s: rec 0 adds no subdirectories, rec 1 adds the
		/// direct ones, and rec 2 adds their children as well.
		/// </summary>
		public static List<string> exGetSubs(this string s, int rec = 1, bool include = true)
		{
			List<string> ret = include ? ExIenumerable.exToList(s) : new List<string>();
			if (rec > 0)
				Directory.GetDirectories(s).exForEach(p => ret.AddRange(p.exGetSubs(rec - 1, true)));
			return ret;
		}
		public static List<string> exGetFiles(this string s, FileExtEnum e) =>
			Directory.GetFiles(s, ExFileExtEnum.CreateFileFilter(e)).ToList();

		public static string exTrimPath(this string s) => Path.GetFullPath(s);
		public static List<string> exTrimPath(IEnumerable<string> fns) =>
			fns.Select(fn => exTrimPath(fn)).ToList();

		public static void exCreDir(this string s, bool isFile=false)
		{
			string dn = isFile ? Path.GetDirectoryName(s) : s;

			if (!Directory.Exists(dn))
				Directory.CreateDirectory(dn);
		}

		/// <summary>
		/// Skips root, subs and the separator on each side of subs, then joins the rest under
		/// root\subs: viceFull "C:\r\b\x.txt" with root "C:\r" and subs "a" gives "C:\r\a\x.txt".
		/// </summary>
		public static string exCreVersaPath(this string viceFull, string root, string subs) //force subs
		{
			return Path.Combine(root, subs.Trim('\\'),
				viceFull.Substring(root.Length + subs.Length + 2)); //substring with @"\" prepended
		}

		public static void exCreDirs(params string[] dirs)
		{
			var errs = exCreDirs((IEnumerable<string>)dirs);
			if (errs.Count > 0)
				throw new IOException("Cannot create directories: " + string.Join(", ", errs));
		}
		/// <summary>
		/// Keeps going after a failure and returns the paths that could not be created; the params
		/// overload turns a non-empty result into a single IOException.
		/// </summary>
		public static List<string> exCreDirs(this IEnumerable<string> ss)
		{
			List<string> errs = new List<string>();
			foreach (var n in ss)
			{
				try
				{
					if (!Directory.Exists(n))
						Directory.CreateDirectory(n);
				}
				catch (Exception)
				{
					errs.Add(n);
				}
			}
			return errs;
		}

		public static List<string> rebase0203(string root, IEnumerable<string> ss) => rebase(root, "03", ss);
		public static List<string> rebase2(string root, string snew, string sold, IEnumerable<string> ss) =>
			ss.Select(p => rebase2(root, snew, sold, p)).ToList();
		/// <summary>
		/// Root "C:\r", sold "02", snew "03" and s "C:\r\02\f.txt": cutting off root leaves
		/// "\02\f.txt", cutting off "\02" leaves "\f.txt", and the result is "C:\r\03\f.txt".
		/// </summary>
		public static string rebase2(string root, string snew, string sold, string s) =>
				root + @"\" + snew + s.Substring(root.Length).Substring(("\\" + sold).Length);

		public static List<string> rebase(string root, string snew, IEnumerable<string> ss) =>
			ss.Select(p => rebase(root, snew, p)).ToList();

		/// <summary>
		/// Unlike rebase2, the first folder below root is dropped whatever its name:
		/// "C:\r\02\f.txt" with snew "03" gives "C:\r\03\f.txt". A path with no folder below root
		/// keeps nothing after snew.
		/// </summary>
		public static string rebase(string root, string snew, string s)
		{
			string pat = s.Substring(root.Length).TrimStart('\\');
			pat = pat.Substring(pat.Contains('\\') ? ExString.exSplit(pat, '\\')[0].Length + 1 : pat.Length);
			return Path.Combine(root, snew, pat);
		}
		public static string exRelPath(string root, string child)
		{
			return exTrimPath(Path.Combine(root, child));
		}
	}
}
