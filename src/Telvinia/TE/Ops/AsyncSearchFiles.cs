using System.Collections.Generic;
using System.IO;
using Telvinia.Component;

namespace Telvinia.TE.Ops
{
	/// <summary>the files dropped on the context information: files as they are, folders with all the files below them</summary>
	public class AsyncSearchFiles: BWEventHandlerEmpty
	{
		readonly ICollection<string> files;

		public List<string> FileList { get; } = new List<string>();

		public AsyncSearchFiles(ICollection<string> files)
		{ this.files=files; }

		public override void Run2(WorkArgs e)
		{
			foreach (var f in files)
			{
				if (e.ps.CancellationPending)
					return;
				if (Directory.Exists(f))
					FileList.AddRange(Directory.GetFiles(f,"*",SearchOption.AllDirectories));
				else
					FileList.Add(f);
			}
		}
	}
}
