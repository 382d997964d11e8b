/*
 * Launches external comparison tools and builds file and dialog filters. FileCompExtern starts
 * WinMerge, Meld or the Office spreadsheet compare tool through Process.Start, with the paths in
 * quotes. It can also write .cmd scripts or a WinMerge project XML that open a comparison later.
 * ExFileExtEnum maps FileExtEnum values to extension strings, wildcard patterns and Windows Forms
 * filter strings of the form label|pattern, some with localized labels. The FileXFormer classes
 * derive one path from another by replacing text or swapping the extension. The pair classes hold
 * a source and a target, either as strings or as FileInfo objects.
 */
using FileDownload;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Telvinia.Component
{ 
	static public class FileCompExtern
	{
		/// <summary>
		/// Only builds the command line; nothing is run. It is the winmerge executable followed by
		/// both paths in double quotes.
		/// </summary>
		static public string getRunWinMergeCmd(string s1, string s2) {
			return ExString.exFmt("{0} \"{1}\" \"{2}\"", winmerge, s1, s2);
		}

		/// <summary>
		/// Each path is wrapped in double quotes so that spaces survive. flt is appended without
		/// quotes because it carries switches such as "/f *.* /r".
		/// </summary>
		static public void runArgsForWM(string prog, string arg1, string arg2, string flt){
			run(prog, "\"" + arg1 + "\" \"" + arg2 + "\" "+flt);
		}
		static public void runArgs(string prog, string arg1, string arg2) {
			run(prog, "\"" + arg1 + "\" \"" + arg2 + "\"");
		}
		/// <summary>
		/// Process.Start returns at once and does not wait for the tool to exit.
		/// </summary>
		static public void run(string prog, string args) {
			Process.Start(prog, args);
		}

		/// <summary>
		/// Opens one Meld window per pair, in list order.
		/// </summary>
		static public void runMeld(System.Collections.Generic.List<FilePairIO> fp) {
			fp.ForEach(p => runMeld(p));
		}
		static public void runMeld(FilePairIO fp) {
			runMeld(fp.Src.FullName, fp.Tgt.FullName);
		}
		static public void runMeld(string s1, string s2) {
			runArgs(meld, s1, s2);
		}

		static public void runMeld(FilePair pf) {
			runMeld(pf.Src, pf.Tgt);
		}
		/// <summary>
		/// Each path is split at backslashes, one segment is dropped from the back with
		/// SubtractFromBack(1), and the rest is rejoined before both go to Meld.
		/// </summary>
		static public void runMeldFld(FilePair pf) {
			runMeld(PthFac.Split(pf.Src, '\\').SubtractFromBack(1).conc, PthFac.Split(pf.Tgt, '\\').SubtractFromBack(1).conc);
		}

		/// <summary>
		/// %programfiles(x86)% is left unexpanded in this string. cmd.exe expands it when the saved
		/// .cmd script runs.
		/// </summary>
		static readonly private string winmergeexe = "\"%programfiles(x86)%\\WinMerge\\WinMergeU.exe\"";
		static readonly private string meldexe = "\"%programfiles(x86)%\\Meld\\Meld.exe\"";
		/// <summary>
		/// Writes a one-line script. exe goes in as given, since it already carries its own quotes,
		/// and meldcmd2 or meldcmd3 quotes each path. A non-null p3 adds a third path. Example:
		/// meldexe with ".\01" and ".\04" gives "%programfiles(x86)%\Meld\Meld.exe" ".\01" ".\04".
		/// </summary>
		static public void saveCompCmd(string file, string exe, string p1, string p2,string p3=null) {
			if (p3 == null)
				ExString.SaveAs(ExString.exFmt(meldcmd2, exe, p1, p2), file);
			else
				ExString.SaveAs(ExString.exFmt(meldcmd3, exe, p1, p2, p3), file);
		}
		/// <summary>
		/// In the WinMerge project XML, {0} and {1} are the left and right paths and {2} is the
		/// file filter. subfolders 1 makes the comparison recursive, and both sides stay writable.
		/// </summary>
		static private readonly string winMergeFileTemplate =
@"<?xml version=""1.0"" encoding=""UTF-8""?>
<project>
	<paths>
		<left>{0}</left>
		<right>{1}</right>
		<filter>{2}</filter>
		<subfolders>1</subfolders>
		<left-readonly>0</left-readonly>
		<right-readonly>0</right-readonly>
	</paths>
</project>
";
		/// <summary>
		/// Both scripts are written two segments above Tgt. They name the folders with a ".\"
		/// prefix, so they resolve against the working directory the script is started in.
		/// </summary>
		static public void saveCompareFld(FilePair pf) {
			var root = PthFac.Split(pf.Tgt, '\\').SubtractFromBack(2).conc;
			const string d = ".\\";
			var s1 = d+PthFac.Split(pf.Src, '\\').SubtractFromBack(1).FromBack(1).conc;
			var s2 = d+PthFac.Split(pf.Tgt, '\\').SubtractFromBack(1).FromBack(1).conc;
			var winMergeCmd = PthFac.Split(pf.Tgt, '\\').SubtractFromBack(2).Append("runwmg.cmd").conc;
			var meldCmd = PthFac.Split(pf.Tgt, '\\').SubtractFromBack(2).Append("runmld.cmd").conc;
			saveCompCmd(winMergeCmd, winmergeexe, s1, s2);
			saveCompCmd(meldCmd, meldexe    , s1, s2);
		}

		/// <summary>
		/// Works one level lower than saveCompareFld. The scripts go into Tgt's folder, and s1, s2
		/// and s3 keep only the last path segment, so the files are named by bare name relative to
		/// the working directory. way3, when given, becomes a third path.
		/// </summary>
		static public void saveCompareFile(FilePair pf, string way3 = null) {
			var fldS = PthFac.Split(pf.Tgt, '\\').SubtractFromBack(1).conc;
			var s1   = PthFac.Split(pf.Src, '\\').FromBack(1).conc;
			var s2   = PthFac.Split(pf.Tgt, '\\').FromBack(1).conc;
			var s3   = way3==null?null:PthFac.Split(way3, '\\').FromBack(1).conc;
			var winMergeCmd   = PthFac.Split(pf.Tgt, '\\').SubtractFromBack(1).Append("runwmg.cmd").conc;
			var meldCmd   = PthFac.Split(pf.Tgt, '\\').SubtractFromBack(1).Append("runmld.cmd").conc;
			saveCompCmd(winMergeCmd, winmergeexe, s1, s2, s3);
			saveCompCmd(meldCmd, meldexe    , s1, s2, s3);
		}

		/// <summary>
		/// Shortcut for the fixed subfolder pair 01 and 04, written as relative paths in the
		/// project file. CreateBelnerenWM0203 does the same for 02 and 03.
		/// </summary>
		static public void CreateBelnerenWM0104(string root, string fn,params FileExtEnum[] exts) {
			CreateBelnerenWM(root, fn, @".\01", @".\04", exts);
		}
		static public void CreateBelnerenWM0203(string root, string fn, params FileExtEnum[] exts) {
			CreateBelnerenWM(root, fn, @".\02", @".\03", exts);
		}

		/// <summary>
		/// With no extensions the filter is *.*. Otherwise each extension becomes *.ext and the
		/// patterns are joined through CreateFilterSemicolon. The project is saved as fn plus the
		/// WinMerge extension's dot ending, under root.
		/// </summary>
		static public void CreateBelnerenWM(string root, string fn, string fld1, string fld2, params FileExtEnum[] exts) {
			var e = exts.Length < 1 ? "*.*" : ExFileExtEnum.CreateFilterWinmerge(exts);
			var xml = ExString.exFmt(winMergeFileTemplate, fld1, fld2, e);
			var f = Path.Combine(root, fn+FileExtEnum.WinMerge.toDotEnding());
			xml.SaveAs(f);
		}
		static string winmerge32 = @"""C:\Program Files (x86)\WinMerge\WinMergeU.exe""";
		static string winmerge64 = @"""C:\Program Files\WinMerge\WinMergeU.exe""";
		/// <summary>
		/// winmerge points at the 64-bit install path. getRunWinMergeCmd and every runWinmerge
		/// overload use it.
		/// </summary>
		static string winmerge = winmerge64;
		/// <summary>
		/// The spreadsheet compare tool is not started directly. AppVLP.exe is launched with
		/// ssCompare and the list file as its two quoted arguments.
		/// </summary>
		static string appvlp=@"C:\Program Files\Microsoft Office\root\Client\AppVLP.exe";
		static string ssCompare=@"C:\Program Files (x86)\Microsoft Office\Office16\DCF\SPREADSHEETCOMPARE.EXE";
		static string meld=@"""C:\Program Files (x86)\Meld\Meld.exe""";
		/// <summary>
		/// {0} takes the executable unquoted, and each later placeholder is a path set in double
		/// quotes.
		/// </summary>
		static readonly string meldcmd3 = @"{0} ""{1}"" ""{2}"" ""{3}""";
		static readonly string meldcmd2 = @"{0} ""{1}"" ""{2}""";
		static public void runWinmerge(DirectoryInfo s1, DirectoryInfo s2) {
			runWinmerge(s1.FullName, s2.FullName);
		}
		static public void runWinmerge((string,string)d) {
			runWinmerge(d.Item1, d.Item2);
		}
		/// <summary>
		/// Compares all files (/f *.*) recursively (/r).
		/// </summary>
		static public void runWinmerge(string s1, string s2) {
			runArgsForWM(winmerge, s1, s2, "/f *.* /r");
		}
		/// <summary>
		/// Compares only files that match *.&lt;ext&gt;, and passes no /r switch.
		/// </summary>
		static public void runWinmerge(string s1, string s2,FileExtEnum e) {
			runArgsForWM(winmerge, s1, s2, "/f "+e.toFileSelection());
		}
		/// <summary>
		/// Compares the subfolders 01 and 04 of fld.
		/// </summary>
		static public void runWinmerge0104(string fld) {
			runWinmerge(fld + "\\01", fld + "\\04");
		}
		static public void runWinmerge0104(string fld, FileExtEnum e) {
			runWinmerge(fld + "\\01", fld + "\\04", e);
		}
		static public void runWinmerge0203(string fld) {
			runWinmerge(fld +"\\02", fld + "\\03");
		}
		static public void runSSCompare(string file, (string,string) d) {
			runSSCompare(file, d.Item1, d.Item2);
		}
		/// <summary>
		/// Compares the file of the same name inside two folders.
		/// </summary>
		static public void runSSCompare(string file, string f1, string f2) {
			runSSCompare(Path.Combine(f1, file), Path.Combine(f2, file));
		}
		static public void runSSCompare((string,string) d) {
			runSSCompare(d.Item1, d.Item2);
		}
		/// <summary>
		/// The tool gets a text file that lists the two workbooks, one per line. The file is
		/// written under a random name in the temp folder.
		/// </summary>
		static public void runSSCompare(string s1, string s2) {
			string listFile=Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".txt");
			string fileList=s1+"\r\n"+s2;
			File.WriteAllText(listFile,fileList);
			runArgs(appvlp, ssCompare, listFile);
		}
		/// <summary>
		/// CheckFilesThrow runs first. If it throws, no tool is launched.
		/// </summary>
		static public void checkAndSSBelneren(string f1, string f2) {
			ChecksFile.CheckFilesThrow(f1,f2);
			runSSCompare(f1,f2);
		}
	}
	public static class ExFileExtEnum
	{
		/// <summary>
		/// Maps each enum name, as ToString spells it, to its value. NONE is left out, so it cannot
		/// be parsed from text.
		/// </summary>
		private static System.Collections.Generic.Dictionary<string, FileExtEnum> getDic() {
			var dic = new System.Collections.Generic.Dictionary<string, FileExtEnum>();
			foreach (FileExtEnum e in Enum.GetValues(typeof(FileExtEnum))) { if (e != FileExtEnum.NONE) dic.Add(e.ToString(), e); }
			return dic;
		}
		static public System.Collections.Generic.Dictionary<string, FileExtEnum> strToEnum = getDic();

		/// <summary>
		/// The file name is split at '.', exRangeTrimEnd(1) trims one part from the end, and the
		/// enum name is appended. The parts are rejoined with '.' and placed back under the
		/// original directory.
		/// </summary>
		public static string exReplaceExtension(this FileExtEnum e, string fn) {
			var fst = Path.GetFileName(fn).exSplit('.').exRangeTrimEnd(1).exAppendNew(e.ToString());
			var snd = ExChar.exJoin('.', fst);
			return Path.Combine(Path.GetDirectoryName(fn), snd);
		}
		static private readonly string filterOneRaw = "(*.{0})|*.{0}";
		/// <summary>
		/// Gives a Windows Forms filter pair of label and pattern. Example: ("Text", "txt") gives
		/// "Text (*.txt)|*.txt".
		/// </summary>
		static private readonly string filterOne    = "{0} (*.{1})|*.{1}";

		static private readonly string filterAll = filterOne.exFmt("All files", '*');
		/// <summary>
		/// Leading and trailing dots are trimmed, so ".cs" and "cs" look up the same key. The
		/// lookup is case-sensitive against the enum names. Unknown text returns NONE when
		/// suppressThrow is set; otherwise throw null raises a NullReferenceException.
		/// </summary>
		public static FileExtEnum toEnumFileExt(this String s, bool suppressThrow = false) {
			var x = s.Trim('.');
			if (!strToEnum.ContainsKey(x)) {
				if (suppressThrow) { return FileExtEnum.NONE; } else { throw null; }
			}
			return strToEnum[x];
		}
		public static string toDotEnding(this FileExtEnum fee) {
			return "." + fee.ToString();
		}
		public static string toFileSelection(this FileExtEnum fee) {
			return string.Format("*.{0}", fee);
		}

		/// <summary>
		/// Gives the same *.ext pattern as toFileSelection.
		/// </summary>
		public static string CreateFileFilter(this FileExtEnum e) => string.Format("*.{0}", e);

		/// <summary>
		/// The label comes from localized texts. The select.Files text, queried with the upper-case
		/// extension, is formatted with that extension. That result is the second argument when
		/// querying the extension-specific key select.&lt;EXT&gt;Files, and the final text labels
		/// the *.ext pattern.
		/// </summary>
		public static string  CreateFileFilterWithKey(this FileExtEnum ext) {
			var b=Resources.ExLngTxts.ExlngDefTxtOrSubs("select.Files", ext.ToString().ToUpper());
			var e = ExString.exFmt(b, ext.ToString().ToUpper());
			var r =Resources.ExLngTxts.ExlngDefTxtOrSubs ("select."+ext.ToString().ToUpper()+"Files", e);
			return CreateFileFilterWithKey(ext.ToString(), r);
		}
		/// <summary>
		/// Uses the bare enum name as the label, e.g. "cs (*.cs)|*.cs".
		/// </summary>
		public static string CreateFileFilterWithOKey(this FileExtEnum ext) {
			return CreateFileFilterWithKey(ext.ToString(), ext.ToString());
		}
		public static string CreateFileFilterWithKey(string ext, string txt) {
			return ExString.exFmt(filterOne, txt, ext);
		}

		static string multiopt(string txt, System.Collections.Generic.IEnumerable<FileExtEnum> exts) {
			return multiopt(txt, exts.Select(p => CreateFileFilter(p)));
		}
		/// <summary>
		/// Builds one combined entry: the label lists the patterns separated by commas, and the
		/// filter part separates them with semicolons. Example: "Code (*.cs,*.vb)|*.cs;*.vb".
		/// </summary>
		static string multiopt(string txt, System.Collections.Generic.IEnumerable<string> exts) {
			var commaspaced = ExString.exJoin(",", exts);
			var semicolonspaced = ExString.exJoin(";", exts);
			return string.Format("{0} ({1})|{2}", txt, commaspaced, semicolonspaced);
		}
		public static string CreateFilterSemicolon(this System.Collections.Generic.IEnumerable<FileExtEnum> exts) {
			return exts.Select(p => p.CreateFileFilter()).exSemiJoin();
		}
		public static string CreateFilterWinmerge(this System.Collections.Generic.IEnumerable<FileExtEnum> exts) {
			return exts.CreateFilterSemicolon();
		}
		public static string CreateDialogFilterPrjFiles(this System.Collections.Generic.IEnumerable<FileExtEnum> exts) {
			return exts.CreateDialogFilterWithKey(true, Resources.ExLngTxts.ExlngDefTxt("select.ProjectFiles"), true);
		}
		public static string CreateDialogFilterAsterisk() {
			return CreateDialogFilterAsterisk(Resources.ExLngTxts.ExlngDefTxt("select.AllFiles"));
		}
		public static string CreateDialogFilterAsterisk(string s) {
			return ExString.exFmt(filterOne, s, '*');
		}
		/// <summary>
		/// The labels here are fixed texts. The WithKey variants below use localized texts instead.
		/// </summary>
		public static string CreateDialogFilterWithOKey(this System.Collections.Generic.IEnumerable<FileExtEnum> exts, bool single, bool multi, bool all) {
			return exts.CreateDialogFilterWithOKey(single,multi ? "Alle mgl. Dateine" : null, all);
		}
		public static string CreateDialogFilterWithOKey(this System.Collections.Generic.IEnumerable<FileExtEnum> exts, bool single, string multi, bool all) {
			return exts.CreateDialogFilterWithOKey(single, multi, all ? "Alle Dateien" : null);
		}
		public static string CreateDialogFilterWithOKey(this System.Collections.Generic.IEnumerable<FileExtEnum> exts, bool single = true, string multi = null, string all=null) {
			return exts.CreateDialogFilter(false,single,multi,all);
		}
		public static string CreateDialogFilterWithKey(this System.Collections.Generic.IEnumerable<FileExtEnum> exts, bool single, bool multi, bool all) {
			return exts.CreateDialogFilterWithKey(single, multi ? Resources.ExLngTxts.ExlngDefTxt("select.AllValidFiles") : null, all);
		}
		public static string CreateDialogFilterWithKey(this System.Collections.Generic.IEnumerable<FileExtEnum> exts, bool single, string multi, bool all) {
			return exts.CreateDialogFilterWithKey(single, multi, all ? Resources.ExLngTxts.ExlngDefTxt("select.AllFiles") : null);
		}
		public static string CreateDialogFilterWithKey(this System.Collections.Generic.IEnumerable<FileExtEnum> exts, bool single = true, string multi = null, string all = null) {
			return exts.CreateDialogFilter(true, single, multi, all);
		}
		/// <summary>
		/// Entries come in a fixed order: the combined entry, then one entry per extension, then
		/// the all-files entry, all joined with '|'. Example with cs and txt, useKey false, multi
		/// "M" and all "A": M (*.cs,*.txt)|*.cs;*.txt|cs (*.cs)|*.cs|txt (*.txt)|*.txt|A (*.*)|*.*.
		/// </summary>
		static string CreateDialogFilter(this System.Collections.Generic.IEnumerable<FileExtEnum> exts, bool useKey, bool single = true, string multi = null, string all = null) {
			// Returns null for an empty set before any entry is built.
			if (exts.Count() < 1) {
				return null;
			}
			System.Collections.Generic.List<string> ret = new System.Collections.Generic.List<string>();
			// The combined entry appears only for two or more extensions.
			if (multi!=null &&exts.Count() > 1) {
				ret.Add(multiopt(multi,exts));
			}
			if (single) {
				foreach(var e in exts) {
					ret.Add(useKey?e.CreateFileFilterWithKey() : e.CreateFileFilterWithOKey());
				}
			}
			if (all != null) {
				ret.Add(ExString.exFmt(filterOne, all,'*'));
			}
			return ExChar.exJoin('|', ret);
		}
	}
	/// <summary>
	/// Applies the string forms of its transformers in constructor order, each one to the previous
	/// result. The FileInfo forms throw NotSupportedException.
	/// </summary>
	public class FileXFormerAggr : FileXFormerIF
	{
		readonly System.Collections.Generic.List<FileXFormerIF> xfs;
		public FileXFormerAggr(params FileXFormerIF[] xfs) {
			this.xfs = xfs.ToList();
		}
		public string xform(string s) {
			string ret = s;
			xfs.ForEach(p=>ret=p.xform(ret));
			return ret;
		}

		public FileInfo xform(FileInfo s) {
			throw new NotSupportedException();
		}

		public FileInfo xform(string fldi, string fldo,FileInfo s) {
			throw new NotSupportedException();
		}
	}
	public class FileXFormerExt : FileXFormerIF
	{
		readonly private FileExtEnum extin;
		readonly private FileExtEnum extout;
		readonly private string extinstr;
		/// <summary>
		/// Swaps the in and out extensions, so Invert().xform maps the result of xform back.
		/// </summary>
		public FileXFormerExt Invert() {
			return new FileXFormerExt(extout, extin);
		}
		public FileXFormerExt(FileExtEnum extin, FileExtEnum extout) {
			this.extin  = extin;
			this.extout = extout;
			extinstr    = this.extin.toDotEnding();
		}
		/// <summary>
		/// The extension check is a case-sensitive string.Equals, and a mismatch throws
		/// NullReferenceException. Example: in abc and out xyz turn C:\d\a.abc into C:\d\a.xyz.
		/// </summary>
		public FileInfo xform(FileInfo s) {
			var ei = Path.GetExtension(s.FullName);
			if (!ei.Equals(extinstr))
				throw null;
			return new FileInfo(s.FullName.Substring(0, s.FullName.Length - ei.Length) + extout.toDotEnding());
		}
		/// <summary>
		/// Keeps the dot and appends the bare enum name. For ".abc" (length 4) and "a.abc" (length
		/// 5), Substring(0, 2) gives "a.", and then "xyz" is added.
		/// </summary>
		public string xform(string s) {
			if (!s.EndsWith(extinstr)) {
				throw null;
			}
			return s.Substring(0, s.Length - extinstr.Length + 1) + extout.ToString();
		}
		/// <summary>
		/// After the extension swap, every occurrence of fldi in the full path is replaced by fldo,
		/// not only a leading one.
		/// </summary>
		public FileInfo xform(string fldi, string fldo,FileInfo s) {
			return new FileInfo(xform(s).FullName.Replace(fldi, fldo));
		}
	}
	/// <summary>
	/// Leaves paths unchanged. Only the folder-swapping form alters them, replacing each occurrence
	/// of fldi with fldo.
	/// </summary>
	public class FileXFormerNone : FileXFormerIF
	{
		public FileXFormerNone() {
		}
		public string xform(string s) {
			return s;
		}
		public FileInfo xform(FileInfo s) {
			return s;
		}
		public FileInfo xform(string fldi, string fldo, FileInfo s) {
			return new FileInfo(xform(s).FullName.Replace(fldi, fldo));
		}
	}
	/// <summary>
	/// Replaces every occurrence of toFind anywhere in the path text.
	/// </summary>
	public class FileXFormerRepl : FileXFormerIF
	{
		readonly private string toRepl;
		readonly private string toFind;
		public FileXFormerRepl(string toFind, string toRepl) {
			this.toFind = toFind;
			this.toRepl = toRepl;
		}
		public string xform(string s) {
			return s.Replace(toFind, toRepl);
		}
		public FileInfo xform(FileInfo s) {
			return new FileInfo(xform(s.FullName));
		}
		public FileInfo xform(string fldi, string fldo, FileInfo s) {
			throw new NotSupportedException();
		}
	}
	public class FilePairIO : SrcTgtPair<FileInfo>
	{
		public FilePairIO(FileInfo src, FileInfo tgt) : base(src, tgt) {
		}
	}
	public class FilePair : SrcTgtPair<string>
	{
		public FilePair(string src, string tgt)
			: base(src, tgt) {
		}

		/// <summary>
		/// Converts each path with toFI.
		/// </summary>
		public	FilePairIO toIO() {
			return new FilePairIO(this.Src.toFI(), this.Tgt.toFI());
		}
	}
	public class FIPair : SrcTgtPair<FileInfo>
	{
		public FIPair(string s, string t) : this(new FileInfo(s), new FileInfo(t)) { }
		public FIPair(FileInfo s, FileInfo t) : base(s, t) { }
	}
}
