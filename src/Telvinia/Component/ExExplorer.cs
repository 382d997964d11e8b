/*
 * Builds paths under the system temp folder and opens a folder in the platform's file browser. New
 * folders and files are named with fresh GUIDs, so repeated calls do not collide. The file methods
 * create the folder but only return a FileInfo; the file itself is not created.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace Telvinia.Component
{
    using static ExString;

	public class ExExplorer
	{
		public static DirectoryInfo getTmpNewFolder()
		{
			var fld = new DirectoryInfo(Path.GetTempPath());
			return fld.CreateSubdirectory(Guid.NewGuid().ToString());
		}
		public static FileInfo getTmpFileInNewFolder(string ext)
		{
			var fld = new DirectoryInfo(Path.GetTempPath());

			return new FileInfo(Path.Combine(
				fld.CreateSubdirectory(Guid.NewGuid().ToString()).FullName,
				"{0}.{1}".exFmt(Guid.NewGuid().ToString(), ext)));
		}
		public static FileInfo getTmpFileInNewFolder
			(string fld, string ext)
			=> getTmpFileInNewFolder(fld, Guid.NewGuid().ToString(), ext);
		/// <summary>
		/// fld is a subfolder of the temp folder and is reused when it already exists. Only fn.ext
		/// is joined onto it, so the same arguments give the same path on every call.
		/// </summary>
		public static FileInfo getTmpFileInNewFolder
			(string fld, string fn, string ext)
		{
			var tmp = new DirectoryInfo(Path.GetTempPath());

			DirectoryInfo di=new DirectoryInfo(Path.Combine(tmp.FullName, fld));

			if (!Directory.Exists(di.FullName)) tmp.CreateSubdirectory(fld);
				
			return new FileInfo(Path.Combine(
				di.FullName,
				"{0}.{1}".exFmt(fn, ext)));
		}
		// off Windows there is no explorer.exe: the desktop's opener shows the folder where there is one
		public static void ShowFolder(string fld)
		{
			if (Path.DirectorySeparatorChar == '\\') Process.Start("explorer.exe", fld);
			else if (File.Exists("/usr/bin/xdg-open")) Process.Start(new ProcessStartInfo("/usr/bin/xdg-open", fld) { UseShellExecute = false });
		}
	}
}
