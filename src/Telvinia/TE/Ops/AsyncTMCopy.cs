using System;
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.TE.Ops
{
	/// <summary>copies the texts of a data source (source and target of each translatable row) into the TM</summary>
	public class AsyncTMCopy: BWEventHandlerEmpty
	{
		readonly TranslationMemoryIF tm;
		readonly DSIF ds;
		readonly Action success;

		public AsyncTMCopy(TranslationMemoryIF tm,DSIF ds,Action success)
		{ this.tm=tm; this.ds=ds; this.success=success; }

		public override void Run2(WorkArgs e)
		{ e.Result=tm.CreateEntries(e.ps,ds.Filename,ds.EffCuls,ds.getRawTxts(e.ps)); }

		public override void Success(ComplArgs e)
		{ success?.Invoke(); }

		public override void Error(ComplArgs e)
		{
			LogError("Copying to translation memory failed",e.Error);
			MsgErrorGen(e.Error);
		}
	}
}
