/*
 * Opens the translation memory for one culture pair in the background, passing progress; a failure
 * is logged and shown as a generic error.
 */
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.TE.Ops
{
	public class AsyncTMOpen: BWEventHandlerEmpty
	{
		readonly TranslationMemoryIF tm;
		readonly CulPair cp;

		public AsyncTMOpen(TranslationMemoryIF tm,CulPair cp)
		{ this.tm=tm; this.cp=cp; }

		public override void Run2(WorkArgs e)
		{ tm.Open2(e.ps,cp); }

		public override void Error(ComplArgs e)
		{
			LogError("Opening translation memory failed",e.Error);
			MsgErrorGen(e.Error);
		}
	}
}
