/*
 * Stores the given files in a context information object in the background, passing progress on; a
 * failure is logged and shown as a generic error.
 */
using System.Collections.Generic;
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.TE.Ops
{
	public class AsyncStoreFiles: BWEventHandlerEmpty
	{
		readonly CtxInfoAbs ctx;
		readonly ICollection<string> files;

		public AsyncStoreFiles(CtxInfoAbs ctx,ICollection<string> files)
		{ this.ctx=ctx; this.files=files; }

		public override void Run2(WorkArgs e)
		{ ctx.StoreFiles(files,e.ps); }

		public override void Error(ComplArgs e)
		{
			LogError("Storing context information failed",e.Error);
			MsgErrorGen(e.Error);
		}
	}
}
