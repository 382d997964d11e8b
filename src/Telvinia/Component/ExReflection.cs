/*
 * Reports each loaded, non-dynamic assembly as "name, version, last write time", sorted by name
 * and joined with semicolons. Any exception is logged and replaced by a fixed message.
 */
using System;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Text;

namespace Telvinia.Component
{
    using static ExString;

	public static class ExReflection
	{
		public static string GetAssemblyVersions()
		{
			var sb = new StringBuilder();
			try
			{
				var psCurrent = AppDomain.CurrentDomain.GetAssemblies();
				Array.Sort(psCurrent, (a, b) => a.GetName().Name.CompareTo(b.GetName().Name));

				foreach (var p in psCurrent)
				{
					if (!p.IsDynamic)
					{
						if (sb.Length != 0) sb = sb.Append(";");
						sb.Append("{0}, {1}, ".exFmt(p.GetName().Name, p.GetName().Version))
						.Append((p.CodeBase.StartsWith(prefix)
							? File.GetLastWriteTime(p.CodeBase.Substring(prefix.Length)).ToString() //now that path is without file://
							: "Unknown")
							);
					}
				}
			}
			catch (Exception e)
			{
				ErrorManager.Write("Could not build Assembly version info", e);
				return "Unable to aquire Versions";
			}
			return sb.ToString();
		}

		public const string prefix = "file:///";

		public static string GetTypeName(this object o) => o.GetType().ToString().exSplit('.').Last();

	}
}
